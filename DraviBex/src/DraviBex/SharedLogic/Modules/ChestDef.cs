/*
 * A chest's tag, price, instant-open cost and open time; its rarity comes from BaseItem.
 */
namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class ChestDef : BaseItem
    {
		public string Tag;

		public int PriceIngame;

		public int ImmediatelyOpenCost;

		/// <summary>
		/// Exposes the Rarity inherited from BaseItem under a chest-specific name.
		/// </summary>
		public int ChestRarity => Rarity;

		public int OpenTime;
    }
}
