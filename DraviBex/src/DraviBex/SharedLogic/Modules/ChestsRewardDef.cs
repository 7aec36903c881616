namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class ChestsRewardDef : BaseItem
    {
		// Format: String, Description: ingame, real, tokens, car, weapon
		public string ItemType;

		// Format: String, Description: the car, weapon or token card given
		public string ItemId;

		// Format: Int32
		public int Amount;
    }
}
