/*
 * A locker definition: its id and the player level that opens it.
 */
namespace DraviBex.SharedLogic.Modules
{
    [System.Serializable]
    public class LockerDef
    {
		public string Id;

		public int Level;
    }
}
