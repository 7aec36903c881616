/*
 * MessagePack argument records for the ChestSlotsModule commands, named module_method. Classes
 * without members stand for commands that take no arguments. Keys are numbered from 1 in the order
 * the properties are declared.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class ChestSlotsModule_AddChest
	{
	}

	[MessagePackObject()]
	public class ChestSlotsModule_StartOpeningChest
	{
		[Key(1)]
		public int slotIndex { get; set; }
	}

	[MessagePackObject()]
	public class ChestSlotsModule_TryOpenChest
	{
		[Key(1)]
		public int slotIndex { get; set; }
		/// <summary>
		/// Second key: the premium flag is serialized after the slot index.
		/// </summary>
		[Key(2)]
		public bool isPremium { get; set; }
	}

	[MessagePackObject()]
	public class ChestSlotsModule_TryInstantOpenAndGiveRewardsFromChest
	{
		[Key(1)]
		public int slotIndex { get; set; }
		[Key(2)]
		public bool isPremium { get; set; }
	}

	[MessagePackObject()]
	public class ChestSlotsModule_ReduceTimeByAd
	{
		[Key(1)]
		public int slotIndex { get; set; }
	}

	[MessagePackObject()]
	public class ChestSlotsModule_GiveAdsChest
	{
	}

	[MessagePackObject()]
	public class ChestSlotsModule_DebugOpenChestByTag
	{
		[Key(1)]
		public string tag { get; set; }
	}
}
