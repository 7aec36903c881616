/*
 * Argument records of the QuestModule commands. They cover increments by quest type or by quest id
 * with an amount, a revenue payout with a doubling flag, and a reroll and an ads watch that take
 * only an id.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class QuestModule_IncrementQuestByTypeSL
	{
		[Key(1)]
		public string questType { get; set; }
		[Key(2)]
		public int increment { get; set; }
	}

	[MessagePackObject()]
	public class QuestModule_IncrementQuestById
	{
		[Key(1)]
		public string questId { get; set; }
		[Key(2)]
		public int delta { get; set; }
	}

	[MessagePackObject()]
	public class QuestModule_GiveQuestRevenue
	{
		[Key(1)]
		public string questId { get; set; }
		[Key(2)]
		public bool doubleRevenue { get; set; }
	}

	[MessagePackObject()]
	public class QuestModule_RerollQuest
	{
		[Key(1)]
		public string questId { get; set; }
	}

	[MessagePackObject()]
	public class QuestModule_QuestWatchAds
	{
		[Key(1)]
		public string id { get; set; }
	}
}
