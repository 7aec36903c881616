namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class BattleRevenueDef
    {
		public string Id;

		// Format: Int32
		public int PlayerLevel;

		// Format: Int32
		public int VictoryIngame;

		// Format: Int32
		public int VictoryReal;

    }
}
