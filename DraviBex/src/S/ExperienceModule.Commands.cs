/*
 * Argument of the debug command that sets the player's level.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class ExperienceModule_DebugSetLevel
	{
		[Key(1)]
		public int level { get; set; }
	}
}
