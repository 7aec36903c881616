/*
 * One weighted reward entry within a named pool.
 */
namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class ChestsRewardPoolDef
    {
		public string Id;

		public string PoolId;

		public string RewardId;

		public int Weight;
    }
}
