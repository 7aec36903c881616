/*
 * One step of the chest order, keyed by its index, possibly first-lap-only.
 */
namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class ChestOrderDef
    {
		public string Id;

		public string ChestOrder;

		public bool IsOneTime;
    }
}
