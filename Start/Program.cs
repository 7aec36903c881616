/*
 * The example start: it does the engine's part only. It creates the game's objects, calls their
 * Awake and Init as the engine would, then feeds each input line to the game: "pause" and
 * "resume" are the app's pause events, "notify DEF SECONDS" and "cancel DEF" reach the notification
 * tracker, and "Module.Method arg ..." is a press of the button that
 * sends that SharedLogicCommand; the README lists the other lines (taps, typing, keys, server
 * messages). After each line it prints the shown texts and the player's money and level.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DesertWars;
using DraviBex.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using TestPlugins.DesertWars.Protobuff;
using UnityDI;

public static class Program
{
    public static void Main()
    {
        // A development build, as the engine runs the example.
        Debug.isDebugBuild = true;
        ContainerHolder.Container.RegisterInstance(new AndroidNotifications());
        new LevelInitializer().Init();
        var tracker = new PushNotificationsTracker();
        Call(tracker, "Awake");
        tracker.Init();
        var gui = Scene.Load();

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
                else if (words[0] == "open")
                    typeof(Gui).GetMethod("Show").MakeGenericMethod(Scene.Screens.First(t => t.Name == words[1]))
                        .Invoke(gui, new object[] { GuiScreenType.FullScreen, true });
                else if (words[0] == "click")
                    Click(gui, words[1], words.Skip(2).ToArray());
                else if (words[0] == "point")
                    Point(gui, words[1]);
                else if (words[0] == "type")
                    Type(gui, words[1], string.Join(" ", words.Skip(2)));
                else if (words[0] == "key")
                {
                    Input.KeysDown.Add((KeyCode) Enum.Parse(typeof(KeyCode), words[1]));
                    Time.Advance(0);
                    Input.KeysDown.Clear();
                    Console.WriteLine("selected: " + (EventSystem.current.currentSelectedGameObject?.name ?? "none"));
                }
                else if (words[0] == "tutorial")
                    Scene.AddTutorial(gui.GetComponentsInChildren<MonoBehaviour>(true).First(c => c.GetType().Name == words[2].Split('.')[0]),
                        words[2].Split('.')[1], (TutorialStep) Enum.Parse(typeof(TutorialStep), words[1]));
                else if (words[0] == "debug")
                    Scene.LoadDebug();
                else if (words[0] == "die")
                    CarScript.Player.Die();
                else if (words[0] == "fire")
                    CarScript.Player.GetComponentInChildren<Forge3D.F3DFXController>().IsShooting = true;
                else if (words[0] == "gui")
                {
                    GUI.Pressed = string.Join(" ", words.Skip(1));
                    Time.Advance(0);
                    GUI.Pressed = null;
                }
                else if (words[0] == "match")
                    Scene.LoadBattle();
                else if (words[0] == "server")
                    ContainerHolder.Container.Resolve<PhotonServerInterface>().Receive(ServerMessage(words[1], words.Skip(2)));
                else if (words[0] == "wait")
                    for (var left = float.Parse(words[1], CultureInfo.InvariantCulture); left > 0; left -= 0.1f)
                        Time.Advance(Math.Min(0.1f, left));
                else
                    Console.WriteLine("-> " + Show(Send(words[0], words.Skip(1).ToArray())));
                Time.Advance(0);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
            foreach (var screen in gui.GetComponentsInChildren<MonoBehaviour>().Where(c => c.transform.parent == gui.transform))
                Console.WriteLine(screen.GetType().Name + ": " + string.Join(" | ", screen.GetComponentsInChildren<MonoBehaviour>()
                    .Select(c => c is Text t ? t.text : c is TMP_Text tmp ? tmp.text : null).Where(t => !string.IsNullOrEmpty(t) && t != "0")));
            if (GUI.Labels.Count > 0)
                Console.WriteLine("gui: " + string.Join(" | ", GUI.Labels));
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
            : Parse(args[i], p.ParameterType)).ToArray();
        return method.Invoke(null, values);
    }

    /// <summary>
    /// A tap on a button of a shown object: "Type.Method" or "Type#N.Method" (the N-th shown one), or
    /// "Type._field" for the control in that field, which the tap selects (a button does nothing while hidden);
    /// an argument that is a number picks that element of the object's list of the parameter's type.
    /// </summary>
    private static void Click(Gui gui, string target, string[] args)
    {
        var names = target.Split('.');
        var typeAndIndex = names[0].Split('#');
        var component = gui.GetComponentsInChildren<MonoBehaviour>()
            .Where(c => c.GetType().Name == typeAndIndex[0]).ElementAt(typeAndIndex.Length > 1 ? int.Parse(typeAndIndex[1]) : 0);
        // The control in the field, or the button the scene wires to the method.
        var control = component.GetType().GetField(names[1], BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(component) as Selectable
            ?? gui.GetComponentsInChildren<Button>(true).FirstOrDefault(b => b.onClick.Calls(component, names[1]));
        if (control != null)
        {
            control.Select();
            (control as Button)?.Click();
            return;
        }
        var method = component.GetType().GetMethod(names[1]);
        var values = method.GetParameters().Select((p, i) => typeof(Component).IsAssignableFrom(p.ParameterType)
            ? ((Array) component.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .First(f => f.FieldType == p.ParameterType.MakeArrayType()).GetValue(component)).GetValue(int.Parse(args[i]))
            : Parse(args[i], p.ParameterType)).ToArray();
        method.Invoke(component, values);
    }

    /// <summary>"Type._field": the pointer goes down on that object; the first handler above it takes it.</summary>
    private static void Point(Gui gui, string target)
    {
        var value = FieldOfShown(gui, target);
        var hit = value as GameObject ?? ((Component) value).gameObject;
        hit.GetComponentInParent<IPointerDownHandler>().OnPointerDown(
            new PointerEventData(EventSystem.current) { pointerCurrentRaycast = new RaycastResult { gameObject = hit } });
    }

    /// <summary>Typing into a field of a shown screen: "Screen.field text".</summary>
    private static void Type(Gui gui, string target, string text)
    {
        var field = FieldOfShown(gui, target);
        field.GetType().GetProperty("text").SetValue(field, text);
    }

    /// <summary>"Type.field": what that field of the first shown object of the type holds.</summary>
    private static object FieldOfShown(Gui gui, string target)
    {
        var names = target.Split('.');
        var owner = gui.GetComponentsInChildren<MonoBehaviour>().First(c => c.GetType().Name == names[0]);
        return owner.GetType().GetField(names[1], BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }

    /// <summary>"Name Field=value ...": a server message with that part set.</summary>
    private static TestPlugins.DesertWars.Protobuff.DesertWarsServerMessage ServerMessage(string name, IEnumerable<string> values)
    {
        var message = new TestPlugins.DesertWars.Protobuff.DesertWarsServerMessage();
        var part = typeof(TestPlugins.DesertWars.Protobuff.DesertWarsServerMessage).GetField(name);
        var body = Activator.CreateInstance(part.FieldType);
        foreach (var pair in values.Select(v => v.Split('=')))
        {
            var field = part.FieldType.GetField(pair[0]);
            field.SetValue(body, field.FieldType == typeof(List<PlayerScore>)
                ? pair[1].Split(',').Select(PlayerLine).ToList()
                : Parse(pair[1], field.FieldType));
        }
        part.SetValue(message, body);
        return message;
    }

    /// <summary>"ID:TEAM:SCORE:FRAGS:DEATHS:PICKUPS": a player's line of the scoreboard.</summary>
    private static PlayerScore PlayerLine(string line)
    {
        var values = line.Split(':');
        return new PlayerScore
        {
            PlayerId = int.Parse(values[0]), Team = Enum.Parse<Team>(values[1]), Score = int.Parse(values[2]),
            Frags = int.Parse(values[3]), Deaths = int.Parse(values[4]), Pickups = int.Parse(values[5])
        };
    }

    private static object Parse(string text, Type type)
    {
        return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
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
