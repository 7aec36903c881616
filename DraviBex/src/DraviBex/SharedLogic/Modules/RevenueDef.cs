/*
 * A revenue row with its ingame and real money amounts.
 */
namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class RevenueDef
    {
		public string Id;

		public int Ingame;

		public int Real;
    }
}
