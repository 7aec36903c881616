/*
 * Argument of LockerModule's Unlock command: the locker's id.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class LockerModule_Unlock
	{
		[Key(1)]
		public string lockerId { get; set; }
	}
}
