/*
 * A premium pack: store id, length in days and icon.
 */
namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class PremiumPackDef
    {
		public string Id;

		public int Duration;

		public string Icon;
    }
}
