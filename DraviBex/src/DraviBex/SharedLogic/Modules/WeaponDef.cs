/*
 * Table row of a weapon: its prices and an unlock level.
 */
namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class WeaponDef : BaseItem
    {
		public int PriceIngame;

		public int PriceReal;

		public int UnlockLevel;
    }
}
