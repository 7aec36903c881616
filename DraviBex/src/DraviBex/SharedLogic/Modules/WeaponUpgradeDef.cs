/*
 * One level of a weapon's upgrade: its prices, its upgrade time in seconds and its damage.
 */
namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class WeaponUpgradeDef
    {
		public string Id;

		public string WeaponId;

		public int Level;

		public int PriceIngame;

		public int TokenPrice;

		public int UpgradeTime;

		public int Damage;
    }
}
