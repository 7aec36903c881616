namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class QuestDef : BaseItem
    {
		public string QuestType;

		public string QuestClass;

		public int QuestGroupIndex;

		public int Amount;

		public string RevenueId;

		public int CooldownTime;

		public int MinLevel;

		public int MaxLevel;

		public bool CanBeGivenByRandom;

		public bool KeepInState;

		public string NextLevelQuestId;

		public bool IsTutorial;

		public bool AlwaysVisible;

		/// <summary>Added to the amount and the progress that the quest shows.</summary>
		public int AmountOffset;
    }
}
