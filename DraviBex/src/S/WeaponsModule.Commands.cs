/*
 * Argument of WeaponsModule's UnlockWeapon command: the weapon's id.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class WeaponsModule_UnlockWeapon
	{
		[Key(1)]
		public string weaponId { get; set; }
	}
}
