/*
 * A premium shop item with an item type and a price.
 */
namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class PremiumShopItemDef : BaseItem
    {
		public string ItemType;

		public int Price;
    }
}
