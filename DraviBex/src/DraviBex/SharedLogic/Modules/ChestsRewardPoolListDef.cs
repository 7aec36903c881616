/*
 * Draws Count rewards from a pool for one chest.
 */
namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class ChestsRewardPoolListDef
    {
		public string Id;

		public string ChestId;

		public string PoolId;

		public int Count;
    }
}
