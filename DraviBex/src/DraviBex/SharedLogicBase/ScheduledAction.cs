/*
 * Delays event callbacks until the owner chooses to run them. Each ScheduledAction variant keeps a
 * multicast delegate of subscribers. Schedule captures the current arguments and queues a closure
 * on the shared ScheduledActionCaller, and Run later invokes the queued closures in the order they
 * were added. The handlers are read when a closure runs, not when it was scheduled, so a
 * subscriber added in between still gets the call.
 */
using System;
using System.Collections.Generic;

namespace DraviBex.SharedLogicBase
{
	/// <summary>
	/// Queue of the calls scheduled while a command runs; Run fires them in order after it.
	/// </summary>
	public class ScheduledActionCaller
	{
		private readonly List<Action> _pending = new List<Action>();

		public void Add(Action action)
		{
			_pending.Add(action);
		}

		public void Run()
		{
			// Copying and clearing before invoking sends actions scheduled by a running action to
			// the next Run instead of this loop.
			var pending = _pending.ToArray();
			_pending.Clear();
			foreach (var action in pending)
				action();
		}
	}

	public class ScheduledAction
	{
		private readonly ScheduledActionCaller _caller;
		private Action _handlers;

		public ScheduledAction(ScheduledActionCaller caller) { _caller = caller; }
		public void Subscribe(Action handler) { _handlers += handler; }
		public void Unsubscribe(Action handler) { _handlers -= handler; }
		/// <summary>
		/// The ?. skips the call when nobody is subscribed at run time.
		/// </summary>
		public void Schedule() { _caller.Add(() => _handlers?.Invoke()); }
	}

	public class ScheduledAction<T>
	{
		private readonly ScheduledActionCaller _caller;
		private Action<T> _handlers;

		public ScheduledAction(ScheduledActionCaller caller) { _caller = caller; }
		public void Subscribe(Action<T> handler) { _handlers += handler; }
		public void Unsubscribe(Action<T> handler) { _handlers -= handler; }
		public void Schedule(T value) { _caller.Add(() => _handlers?.Invoke(value)); }
	}

	public class ScheduledAction<T1, T2>
	{
		private readonly ScheduledActionCaller _caller;
		private Action<T1, T2> _handlers;

		public ScheduledAction(ScheduledActionCaller caller) { _caller = caller; }
		public void Subscribe(Action<T1, T2> handler) { _handlers += handler; }
		public void Unsubscribe(Action<T1, T2> handler) { _handlers -= handler; }
		public void Schedule(T1 first, T2 second) { _caller.Add(() => _handlers?.Invoke(first, second)); }
	}

	public class ScheduledAction<T1, T2, T3>
	{
		private readonly ScheduledActionCaller _caller;
		private Action<T1, T2, T3> _handlers;

		public ScheduledAction(ScheduledActionCaller caller) { _caller = caller; }
		public void Subscribe(Action<T1, T2, T3> handler) { _handlers += handler; }
		public void Unsubscribe(Action<T1, T2, T3> handler) { _handlers -= handler; }
		public void Schedule(T1 first, T2 second, T3 third) { _caller.Add(() => _handlers?.Invoke(first, second, third)); }
	}
}
