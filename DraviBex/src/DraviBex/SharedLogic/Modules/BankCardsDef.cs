namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class BankCardsDef : BaseItem
    {
		public string ItemType;

		public int Amount;

		public string Price;

		public bool IsExclusive;

		/// <summary>The currency of the card, read from ItemType ("ingame" or "real").</summary>
		public MoneyType MoneyType => (MoneyType) System.Enum.Parse(typeof(MoneyType), ItemType, true);
    }
}
