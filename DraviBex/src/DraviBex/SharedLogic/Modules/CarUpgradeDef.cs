/*
 * One upgrade level of a car; CarsModule finds these rows by CarId and Level.
 */
namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class CarUpgradeDef
    {
		public string Id;

		public string CarId;

		public int Level;

		public int PriceIngame;

		public int TokenPrice;

		public int UpgradeTime;

		public int Power;
    }
}
