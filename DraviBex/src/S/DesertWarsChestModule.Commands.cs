/*
 * Arguments of the DesertWarsChestModule commands: a chest tag to buy, or a reward id.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class DesertWarsChestModule_BuyChestByTag
	{
		[Key(1)]
		public string chestTag { get; set; }
	}

	[MessagePackObject()]
	public class DesertWarsChestModule_DebugGiveReward
	{
		[Key(1)]
		public string rewardId { get; set; }
	}
}
