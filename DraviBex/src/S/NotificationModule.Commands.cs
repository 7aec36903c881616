/*
 * Arguments of NotificationModule's commands: a whole NotificationContainer to add, and nothing to
 * remove.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class NotificationModule_AddNotification
	{
		[Key(1)]
		public NotificationContainer notification { get; set; }
	}

	[MessagePackObject()]
	public class NotificationModule_RemoveNotification
	{
	}
}
