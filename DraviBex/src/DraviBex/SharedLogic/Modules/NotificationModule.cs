/*
 * Queues notification containers in the state list. AddNotification appends at the tail, Current
 * reads the head and RemoveNotification drops it. When the queue is empty, Current is null and
 * RemoveNotification does nothing.
 */
using System.Collections.Generic;
using MessagePack;
using DraviBex.SharedLogicBase;
using S;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>Notifications waiting to be shown, first in, first out.</summary>
	public class NotificationModule : SharedLogicModule<NotificationModuleState>
	{
		public NotificationContainer Current => State.Notifications.Count > 0 ? State.Notifications[0] : null;

		[SharedCommand]
		internal void AddNotification(NotificationContainer notification)
		{
			State.Notifications.Add(notification);
		}

		[SharedCommand]
		internal void RemoveNotification()
		{
			if (State.Notifications.Count > 0)
				State.Notifications.RemoveAt(0);
		}
	}

	[MessagePackObject]
	public class NotificationModuleState
	{
		[Key(0)] public List<NotificationContainer> Notifications = new List<NotificationContainer>();
	}
}
