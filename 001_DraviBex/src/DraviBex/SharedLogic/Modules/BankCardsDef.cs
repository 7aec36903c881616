namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class BankCardsDef : BaseItem
    {
		public string ItemType;

		public int Amount;

		public string Price;

		public bool IsExclusive;
    }
}
