/*
 * Argument records of the four FreeStuffModule commands: the two chest commands carry a chest tag
 * and the two Hard commands carry an id, each under key 1.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class FreeStuffModule_GiveDailyChestToPlayer
	{
		[Key(1)]
		public string chestTag { get; set; }
	}

	[MessagePackObject()]
	public class FreeStuffModule_GiveAdsChestToPlayer
	{
		[Key(1)]
		public string chestTag { get; set; }
	}

	[MessagePackObject()]
	public class FreeStuffModule_GiveDailyHardToPlayer
	{
		[Key(1)]
		public string id { get; set; }
	}

	[MessagePackObject()]
	public class FreeStuffModule_GiveAdsHardToPlayer
	{
		[Key(1)]
		public string id { get; set; }
	}
}
