/*
 * The example start: it does the engine's part only. It creates the game's objects, calls their
 * Awake and Init as the engine would, then feeds each input line to the game: "pause" and
 * "resume" are the app's pause events, "notify DEF SECONDS" and "cancel DEF" reach the notification
 * tracker, and "Module.Method arg ..." is a press of the button that
 * sends that SharedLogicCommand. After each line it prints the player's money and level.
 */
using System;
using System.Linq;
using System.Reflection;
using DesertWars;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using UnityDI;

public static class Program
{
    public static void Main()
    {
        ContainerHolder.Container.RegisterInstance(new AndroidNotifications());
        new LevelInitializer().Init();
        var tracker = new PushNotificationsTracker();
        Call(tracker, "Awake");
        tracker.Init();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            try
            {
                if (words[0] == "pause" || words[0] == "resume")
                    Call(tracker, "OnApplicationPause", words[0] == "pause");
                else if (words[0] == "notify")
                    tracker.ScheduleNotification(words[1], long.Parse(words[2]));
                else if (words[0] == "cancel")
                    tracker.RemoveAllWithDefId(words[1]);
                else
                    Console.WriteLine("-> " + Show(Send(words[0], words.Skip(1).ToArray())));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
            var money = ContainerHolder.Container.Resolve<MoneyModule>();
            Console.WriteLine($"ingame {money.Ingame}, real {money.Real}, level {ContainerHolder.Container.Resolve<ExperienceModule>().Level}");
        }
    }

    private static object Send(string command, string[] args)
    {
        var names = command.Split('.');
        var method = typeof(SharedLogicCommand).GetNestedType(names[0]).GetMethod(names[1]);
        var values = method.GetParameters().Select((p, i) => p.ParameterType == typeof(S.BattleResult)
            ? new S.BattleResult { Victory = args[i] == "win", Destroyed = 3 }
            : Convert.ChangeType(args[i], p.ParameterType)).ToArray();
        return method.Invoke(null, values);
    }

    private static string Show(object result)
    {
        return result is System.Collections.IEnumerable list && !(result is string)
            ? string.Join(", ", list.Cast<object>().Select(r => r is ChestsRewardDef d ? d.Id : r.ToString()))
            : result?.ToString() ?? "done";
    }

    private static void Call(object target, string name, params object[] args)
    {
        target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
    }
}
