namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class ChestDef : BaseItem
    {
		public string Tag;

		public int PriceIngame;

		public int PriceReal;

		public int OpenTime;
    }
}
