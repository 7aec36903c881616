/*
 * A league row: the honor points needed to enter it, a coefficient and a reward id.
 */
namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class LeaderboardLeague : BaseItem
    {
		public int MinPoints;

		public float Coeff;

		public string RevenueId;
    }
}
