/*
 * One car row: its prices in both currencies, its unlock level and its main weapon.
 */
namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class CarDef : BaseItem
    {
		public int PriceIngame;

		public int PriceReal;

		public int UnlockLevel;

		public string MainWeaponId;
    }
}
