using System;
using MessagePack;

namespace DraviBex.SharedLogicBase
{
	/// <summary>
	/// Marks a module method that the CommandProcessor may invoke from a command payload.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class SharedCommandAttribute : Attribute
	{
		public SharedCommandAttribute(string name = "")
		{
		}
	}

	public static class SharedLogicSettings
	{
		public static bool IsDebug;
	}

	public interface ISharedLogicModule
	{
		DateTime CommandTimestamp { get; set; }
		void MakeDefaultState();
		void RunScheduledActions();
	}

	/// <summary>
	/// Base of every shared-logic module: owns its state, the time of the command being run and the
	/// actions scheduled during that command, which run once the command has finished.
	/// </summary>
	public abstract class SharedLogicModule<TState> : ISharedLogicModule where TState : new()
	{
		public TState State { get; set; }

		public DateTime CommandTimestamp { get; set; } = DateTime.UtcNow;

		protected readonly ScheduledActionCaller ScheduledActionCaller = new ScheduledActionCaller();

		protected SharedLogicModule()
		{
			State = new TState();
		}

		public virtual void MakeDefaultState()
		{
			State = new TState();
		}

		public void RunScheduledActions()
		{
			ScheduledActionCaller.Run();
		}

		protected static T CloneMessagePackObject<T>(T value)
		{
			return value == null ? value : MessagePackSerializer.Deserialize<T>(MessagePackSerializer.Serialize(value));
		}
	}
}
