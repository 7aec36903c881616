/*
 * Arguments of ChestModule's two give-chest commands: a chest id, or a rarity number.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class ChestModule_GiveChestById
	{
		[Key(1)]
		public string chestId { get; set; }
	}

	[MessagePackObject()]
	public class ChestModule_GiveChestByRarity
	{
		[Key(1)]
		public int chestRarity { get; set; }
	}
}
