/*
 * A property item with its ingame and real prices.
 */
namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class PropertyDef : BaseItem
    {
		public int PriceIngame;

		public int PriceReal;
    }
}
