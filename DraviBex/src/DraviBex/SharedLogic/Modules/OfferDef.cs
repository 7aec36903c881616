/*
 * One package offer: its id, store bank id, optional car, money amounts and minimum level.
 */
namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class OfferDef
    {
		public string Id;

		public string BankId;

		public string CarId;

		public int Ingame;

		public int Real;

		public int MinLevel;
    }
}
