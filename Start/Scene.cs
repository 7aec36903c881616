/*
 * The engine's scene loading, for the example start and the tests: it builds each screen's object
 * with the children its serialized fields name (as the scene file would hold them) and the event
 * connections the scene file holds, registers the Gui and sprites in the container, and places the
 * menu's initializer. The screens start hidden: each wakes up when shown. It also loads the battle
 * scene and the debug test range, each in place of the scene loaded before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DesertWars;
using DraviBex.Localization;
using DraviBex.UI;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scene
{
    public static readonly Type[] Screens =
    {
        typeof(BankScreen), typeof(ChangeNameScreen), typeof(ProfileScreen), typeof(RateGameScreen),
        typeof(SendFeedbackScreen), typeof(AgreementPopup), typeof(LoadingScreen), typeof(GenericMessageBoxScreen),
        typeof(HUD), typeof(RespawnScreen), typeof(MatchStatisticScreen), typeof(VictoryScreen), typeof(DefeatScreen),
        typeof(ResultsScreen), typeof(ChestPopupScreen), typeof(PremiumShopScreen), typeof(QuestRewardPopupScreen), typeof(QuestScreen), typeof(ChatScreen),
        typeof(TutorialBackground), typeof(SuperChestPopupScreen), typeof(PremiumScreen), typeof(BalloonHint)
    };

    /// <summary>Loads the menu scene; every screen starts hidden.</summary>
    public static Gui Load()
    {
        var container = ContainerHolder.Container;
        container.RegisterInstance(new GameObject("Sprites").AddComponent<SpritesDatabase>());
        var rarity = new GameObject("Rarity").AddComponent<Rarity>();
        Set(rarity, "_rarityContainers",
            new[] { Color.white, new Color(0.3f, 0.6f, 1f), new Color(0.7f, 0.3f, 1f), new Color(1f, 0.8f, 0.2f) }
                .Select(c => new LootboxContentDescription { Color = c }).ToArray());
        container.RegisterInstance(rarity);
        var gui = new GameObject("Gui").AddComponent<Gui>();
        container.RegisterInstance(gui);
        var screens = Screens.Select(t => (MonoBehaviour) Build(t, gui.transform, 0)).ToArray();
        Set(gui, "_screens", screens);
        var freeChest = Get<LootboxShopItem>(screens.OfType<PremiumShopScreen>().Single(), "_freeLootboxItemPrefab");
        Set(freeChest, "_isFree", true);
        var quests = screens.OfType<QuestScreen>().Single();
        foreach (var page in Get<TabPage[]>(quests, "tabs"))
            UnityEngine.Object.Destroy(page.gameObject);
        Set(quests, "tabs",
            new[] { "Regular", "Achievement" }.Select(questClass => QuestPage(quests.transform, questClass)).ToArray<TabPage>());
        Get<Text>(screens.OfType<ChatScreen>().Single(), "_messagesText").text = "";
        // The feedback form's events and the paid respawn button, as the scene file connects them.
        var feedback = screens.OfType<SendFeedbackScreen>().Single();
        Get<TMP_InputField>(feedback, "_feedback").onValueChanged.AddListener(feedback.OnFeedbackChanged);
        Get<TMP_InputField>(feedback, "_email").onValueChanged.AddListener(feedback.OnMailChanged);
        Get<Button>(feedback, "_sendButton").onClick.AddListener(feedback.Send);
        var respawn = screens.OfType<RespawnScreen>().Single();
        Get<GameObject>(respawn, "_paidRespawnButton").GetComponent<Button>().onClick.AddListener(respawn.OnPaidRespawnClick);
        // The king chest's cooldown text stands on its blocker.
        var results = screens.OfType<ResultsScreen>().Single();
        Get<Component>(results, "_cooldownText").transform.SetParent(Get<GameObject>(results, "_cooldownBlocker").transform);
        // The tutorial background's hint popups, one for each step, under one parent.
        var popups = new GameObject("Popups").transform;
        popups.SetParent(screens.OfType<TutorialBackground>().Single().transform);
        foreach (TutorialStep step in Enum.GetValues(typeof(TutorialStep)))
        {
            var popup = new GameObject("Popup" + step).AddComponent<TutorialPopup>();
            popup.step = step;
            popup.transform.SetParent(popups);
        }
        // The balloon's text stands in its balloon.
        var balloon = screens.OfType<BalloonHint>().Single();
        Get<Component>(balloon, "_hintText").transform.SetParent(Get<GameObject>(balloon, "_hintObj").transform);
        // The HUD's panels of each mode and its statistics button, which the code finds by name.
        var hud = screens.OfType<HUD>().Single().transform;
        foreach (var part in new[] { "SkirmishPanel", "GrabPointsPanel", "StatisticButton" })
            new GameObject(part).transform.SetParent(hud);
        // The event system keeps the selected control; its navigator moves it on a key.
        var events = new GameObject("EventSystem");
        EventSystem.current = events.AddComponent<EventSystem>();
        events.AddComponent<InputNavigator>();
        Messages.WakeUp(events);
        var chest = (ChestAnimator) Build(typeof(ChestAnimator), gui.transform, 0);
        chest.gameObject.SetActive(false);
        container.RegisterInstance(chest);
        Messages.WakeUp(new GameObject("MenuInitializer").AddComponent<MenuInitializer>().gameObject);
        foreach (var screen in screens)
            screen.gameObject.SetActive(false);
        Messages.WakeUp(gui.gameObject);
        Time.Advance(0);
        return gui;
    }

    /// <summary>
    /// The battle scene of a GrabPoints match in a room the local player has joined: its game mode
    /// picker with the mode objects it picks from, and the car prefab.
    /// </summary>
    public static void LoadBattle()
    {
        SceneManager.LoadScene(ContainerHolder.Container.Resolve<LevelInitializer>().LevelName);
        CarPrefab();
        PhotonNetwork.room = new Room { MaxPlayers = 4 };
        PhotonNetwork.room.CustomProperties["Guid"] = Guid.NewGuid().ToString();
        PhotonNetwork.player.Team = TestPlugins.DesertWars.Protobuff.Team.Alpha;
        GameModePicker.GameMode = GameMode.GrabPoints;
        var picker = new GameObject("GameModePicker").AddComponent<GameModePicker>();
        var mode = new GameObject("GrabPoints").AddComponent<GrabPointsGameMode>();
        Set(mode, "_cubeSpawnPoints", new CubeSpawnPoint[0]);
        var tutorial = new GameObject("Tutorial").AddComponent<TutorialGameMode>();
        mode.gameObject.SetActive(false);
        tutorial.gameObject.SetActive(false);
        Set(picker, "gameModes", new GameModeBase[] { mode });
        Set(picker, "tutorialGameMode", tutorial);
        SceneManager.Objects.AddRange(new[] { picker.gameObject, mode.gameObject, tutorial.gameObject });
        // The picker's Start shows the chosen mode, whose Start runs on the frame after.
        Messages.WakeUp(picker.gameObject);
        Time.Advance(0);
        Time.Advance(0);
    }

    /// <summary>
    /// The debug scene: a test range with the player's spawn point, two points for the target car and
    /// the car prefab (its vehicle, weapon and bot parts).
    /// </summary>
    public static DebugGameMode LoadDebug()
    {
        SceneManager.LoadScene("DebugScene");
        CarPrefab();
        var range = new GameObject("DebugScene");
        SceneManager.Objects.Add(range);
        range.AddComponent<ConnectAndJoinDebugScene>();
        var mode = range.AddComponent<DebugGameMode>();
        mode.playerStawnPoint = new GameObject("PlayerSpawnPoint").transform;
        mode.botStawnPoints = new[] { new Vector3(0, 0, 30), new Vector3(20, 0, 30) }.Select(position => Placed(new GameObject("BotSpawnPoint").transform, position)).ToArray();
        Messages.WakeUp(range);
        Time.Advance(0);
        Time.Advance(0);
        return mode;
    }

    /// <summary>
    /// Hangs a tutorial step on the control in the screen's field, with that screen as its parent and
    /// the arrow above it. The game's own steps stand on screens that are not among the files (main
    /// menu, garage), so the start places a step where it is told to; it runs once the screen is shown.
    /// </summary>
    public static Tutorial AddTutorial(MonoBehaviour screen, string field, TutorialStep step)
    {
        var tutorial = Get<Component>(screen, field).gameObject.AddComponent<Tutorial>();
        Set(tutorial, "Step", step);
        Set(tutorial, "ParentScreen", screen.gameObject);
        Set(tutorial, "arrowSide", Enum.Parse(typeof(Tutorial).GetNestedType("ArrowSide", BindingFlags.NonPublic), "Top"));
        return tutorial;
    }

    /// <summary>The car prefab, a resource of the project: its vehicle, weapon and bot parts.</summary>
    private static void CarPrefab()
    {
        var car = new GameObject("Car");
        foreach (var part in new[] { typeof(PhotonView), typeof(CarScript), typeof(EVP.VehicleController), typeof(CarRestoreScript), typeof(Rigidbody),
                     typeof(Damageable), typeof(BotBrain), typeof(VehicleBotInput), typeof(TargetSelector), typeof(VehiclePath), typeof(Forge3D.F3DFXController) })
            car.AddComponent(part);
        Resources.Prefabs["Car"] = car;
    }

    private static Transform Placed(Transform point, Vector3 position)
    {
        point.position = position;
        return point;
    }

    private static QuestPage QuestPage(Transform parent, string questClass)
    {
        var page = (QuestPage) Build(typeof(QuestPage), parent, 1);
        // The quest's cooldown timer stands on its lock, the ad's label on its button.
        var item = Get<QuestPageItem>(page, "_questPrefab");
        Get<Component>(item, "_cooldownText").transform.SetParent(Get<GameObject>(item, "_cooldownLocker").transform);
        Get<Component>(item, "_cooldownAdsButtonText").transform.SetParent(Get<Component>(item, "_adsButton").transform);
        Set(page, "_questClass", questClass);
        return page;
    }

    private static T Get<T>(object owner, string field) =>
        (T) owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

    private static void Set(object owner, string field, object value) =>
        owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, value);

    private static Component Build(Type type, Transform parent, int depth)
    {
        var go = new GameObject(type.Name);
        go.transform.SetParent(parent);
        var component = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
        if (component is Selectable selectable)
            selectable.targetGraphic = go.AddComponent<Image>();
        if (component is PremiumShopItemBase)
            go.AddComponent<Button>();
        if (component is LocalizeText)
            go.AddComponent<Text>();
        if (component is Text text)
            text.text = "0";
        for (var t = type; t != typeof(MonoBehaviour) && t != typeof(Component) && depth < 3; t = t.BaseType)
            foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (field.GetCustomAttribute<SerializeField>() != null || field.IsPublic && field.GetCustomAttribute<NonSerializedAttribute>() == null)
                {
                    // A prefab is an asset of the project, not an object of the scene.
                    var value = Value(field.FieldType, field.Name, field.Name.EndsWith("Prefab") ? null : go.transform, depth);
                    if (value != null)
                        field.SetValue(component, value);
                }
        return component;
    }

    /// <summary>
    /// A field's object from the scene: a child (of the game's one kind of an abstract type), five
    /// of them for a list, or blank art.
    /// </summary>
    private static object Value(Type type, string name, Transform parent, int depth)
    {
        if (type.IsArray && Value(type.GetElementType(), name, parent, depth) != null)
        {
            var list = Array.CreateInstance(type.GetElementType(), 5);
            // Each element of a list stands in its own slot, as in a layout.
            for (var i = 0; i < list.Length; i++)
            {
                var slot = new GameObject(name + i).transform;
                slot.SetParent(parent);
                list.SetValue(Value(type.GetElementType(), name + i, slot, depth), i);
            }
            return list;
        }
        if (typeof(Component).IsAssignableFrom(type) && type.IsAbstract)
            type = type.Assembly.GetTypes().SingleOrDefault(t => type.IsAssignableFrom(t) && !t.IsAbstract) ?? type;
        if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
        {
            var built = Build(type, parent, depth + 1);
            built.gameObject.name = name;
            return built;
        }
        if (type == typeof(GameObject))
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            if (name.EndsWith("Button"))
                go.AddComponent<Button>();
            return go;
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !type.IsAbstract)
            return Activator.CreateInstance(type) is UnityEngine.Object art ? Named(art, name) : null;
        return null;
    }

    private static UnityEngine.Object Named(UnityEngine.Object art, string name)
    {
        art.name = name;
        return art;
    }
}
