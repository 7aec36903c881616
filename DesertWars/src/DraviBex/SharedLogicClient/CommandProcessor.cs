/*
 * Turns MessagePack-encoded commands into reflective calls on shared-logic modules. The
 * constructor builds the table from command ids to payload types. Process packs a typed payload
 * and sends it through the same decode path as any serialized command. Before each call,
 * ExecuteCommand stamps one shared time on every module. After the call succeeds, it lets every
 * module run its scheduled actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MessagePack;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogicClient
{
	/// <summary>
	/// Runs serialized commands: reads the CommandContainer, turns CommandData into the payload type
	/// that the CommandId names (S.Module_Method), finds the registered module of that name (or one
	/// derived from it) and invokes its [SharedCommand] method with the payload's values. Scheduled
	/// actions run after the command; its result is handed back.
	/// </summary>
	public class CommandProcessor
	{
		private readonly Dictionary<int, Type> _payloadTypes = new Dictionary<int, Type>();
		private readonly List<ISharedLogicModule> _modules = new List<ISharedLogicModule>();

		/// <summary>
		/// Replacing this function changes the timestamp that every module sees for later commands.
		/// </summary>
		public Func<DateTime> Clock = () => DateTime.UtcNow;

		public CommandProcessor(IEnumerable<ISharedLogicModule> modules)
		{
			_modules.AddRange(modules);
			// GetType is called with throwOnError set to true, so an id with no matching S. type
			// fails construction instead of the first call.
			foreach (var pair in CommandIds.All)
				_payloadTypes[pair.Key] = typeof(CommandProcessor).Assembly.GetType("S." + pair.Value, true);
		}

		/// <summary>Packs the payload under its command id and runs it on the container's processor.</summary>
		public static TResult Process<TResult, TPayload>(TPayload payload)
		{
			// The id is found by matching the payload type's short name. First throws if
			// CommandIds lists no id for that name.
			var container = new CommandContainer
			{
				CommandId = CommandIds.All.First(p => p.Value == typeof(TPayload).Name).Key,
				CommandData = MessagePackSerializer.Serialize(payload)
			};
			return UnityDI.ContainerHolder.Container.Resolve<CommandProcessor>()
				.ExecuteCommand<TResult>(MessagePackSerializer.Serialize(container), null);
		}

		public T ExecuteCommand<T>(byte[] serializedCommand, object context)
		{
			var container = MessagePackSerializer.Deserialize<CommandContainer>(serializedCommand);
			if (!_payloadTypes.TryGetValue(container.CommandId, out var payloadType))
				throw new ArgumentException("Unknown command id " + container.CommandId);
			var payload = MessagePackSerializer.Deserialize(payloadType, container.CommandData);

			// The name splits at its first underscore. For example, S.Garage_Buy gives module
			// "Garage" and method "Buy".
			var split = payloadType.Name.IndexOf('_');
			var moduleName = payloadType.Name.Substring(0, split);
			var methodName = payloadType.Name.Substring(split + 1);
			// Modules are matched by their own type name or any base type's name. The first
			// registered match wins.
			var module = _modules.FirstOrDefault(m => IsNamed(m.GetType(), moduleName))
				?? throw new InvalidOperationException("No module registered for " + moduleName);
			var method = FindCommand(module.GetType(), methodName)
				?? throw new MissingMethodException(moduleName, methodName);

			// Each method parameter needs a payload property with exactly the same name.
			var args = method.GetParameters()
				.Select(p => payloadType.GetProperty(p.Name).GetValue(payload))
				.ToArray();

			// Every module gets the same timestamp, so modules called during this command all see
			// one moment.
			var now = Clock();
			foreach (var m in _modules)
				m.CommandTimestamp = now;
			object result;
			try
			{
				result = method.Invoke(module, args);
			}
			catch (TargetInvocationException e)
			{
				// This rethrows the module's own exception with its original stack, instead of the
				// reflection wrapper.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			// This runs only after a successful call. A thrown exception skips the scheduled
			// actions.
			foreach (var m in _modules)
				m.RunScheduledActions();
			// A null result, as from a void method, becomes default(T).
			return result == null ? default(T) : (T) result;
		}

		private static bool IsNamed(Type type, string name)
		{
			for (; type != null; type = type.BaseType)
				if (type.Name == name)
					return true;
			return false;
		}

		/// <summary>
		/// The search goes from the most derived type upward, so a derived declaration wins. A
		/// method counts only if it carries [SharedCommand].
		/// </summary>
		private static MethodInfo FindCommand(Type type, string name)
		{
			for (; type != null; type = type.BaseType)
			{
				var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetCustomAttribute<SharedCommandAttribute>() != null);
				if (method != null)
					return method;
			}
			return null;
		}
	}
}
