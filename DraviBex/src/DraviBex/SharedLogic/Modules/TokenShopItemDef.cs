/*
 * A token shop deal: its currency and price, and the token id and amount it gives.
 */
namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class TokenShopItemDef : BaseItem
    {
		public MoneyType Currency;

		public int Price;

		public string ItemId;

		public int Amount;
    }
}
