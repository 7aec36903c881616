/*
 * Runs the game's screens and match flow end to end under xUnit. The constructor gives each test a
 * new DI container, runs LevelInitializer, clears the static command processor of
 * SharedLogicCommand and loads the scene. It keeps the returned Gui for showing and finding
 * screens. Time.Advance steps frames, so Start, coroutines and countdowns run only when a test
 * advances time, and Field reads private fields by reflection. Server messages fed to
 * PhotonServerInterface.Receive push a match through its phases, and the assertions read screen
 * fields, resolved modules and recorded events.
 */
using System.Linq;
using System.Reflection;
using DesertWars;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TestPlugins.DesertWars.Protobuff;
using Xunit;

public class ScreenTests
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test gets its own Gui from
    /// Scene.Load.
    /// </summary>
    private readonly Gui _gui;

    public ScreenTests()
    {
        ContainerHolder.Container = new Container();
        new LevelInitializer().Init();
        // Setting _commandProcessor to null keeps no processor from an earlier test in this static
        // field.
        typeof(SharedLogicCommand).GetField("_commandProcessor", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        _gui = Scene.Load();
    }

    /// <summary>Shows the screen and lets one frame pass, so that its Start has run.</summary>
    private T Open<T>() where T : MonoBehaviour
    {
        var screen = _gui.Show<T>();
        Time.Advance(0);
        return screen;
    }

    /// <summary>
    /// GetField returns null for a wrong name, so GetValue then throws NullReferenceException; a
    /// wrong T throws InvalidCastException.
    /// </summary>
    private static T Field<T>(object screen, string name) =>
        (T) screen.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);

    [Fact]
    public void BankScreen_ListsACardPerDefinitionInItsMoneyList()
    {
        var bank = Open<BankScreen>();
        var real = Field<RectTransform>(bank, "_realContainer").GetComponentsInChildren<BankScreenItem>();
        var ingame = Field<RectTransform>(bank, "_ingameContainer").GetComponentsInChildren<BankScreenItem>();

        // The real-money list is expected to hold hard_pack_1 then hard_free. The in-game list
        // should hold only soft_pack_1, whose first Text shows the raw key soft_pack_1_name.
        Assert.Equal(new[] { "hard_pack_1", "hard_free" }, real.Select(i => i.Def.Id));
        Assert.Equal("soft_pack_1", ingame.Single().Def.Id);
        Assert.Equal("soft_pack_1_name", ingame.Single().GetComponentsInChildren<Text>()[0].text);
        // The ?. and ?? operators turn a missing subscription into an empty string, so
        // Assert.Empty passes when no info is returned and when its product id is empty.
        Assert.Empty(ContainerHolder.Container.Resolve<DesertWarsPurchaser>().GetActiveSubscriptionInfo()?.getProductId() ?? "");
    }

    /// <summary>
    /// Each row trips a different check: an empty name, Bob with 3 characters against a minimum of
    /// 5, ThirteenChars with 13 characters against a maximum of 12, and theadmin, which passes the
    /// length checks but is refused.
    /// </summary>
    [Theory]
    [InlineData("", "Error: empty name")]
    [InlineData("Bob", "Name is too short, 5 symbols at least")]
    [InlineData("ThirteenChars", "Your name is too long. You can use only 12 symbols")]
    [InlineData("theadmin", "You can't use this name. Pick another one.")]
    public void ChangeNameScreen_StopsAtTheFirstFailingCheck(string name, string status)
    {
        // Show is used without advancing time, so the screen's Start has not run when
        // TrySetNewName is called.
        var screen = _gui.Show<ChangeNameScreen>();
        Field<InputField>(screen, "_inputField").text = name;
        screen.TrySetNewName();
        Assert.Equal(status, Field<Text>(screen, "_statusLine").text);
    }

    [Fact]
    public void RateGameScreen_HighRatingOpensTheStoreAndLowOneTheFeedbackForm()
    {
        var rate = _gui.Show<RateGameScreen>();
        var stars = Field<Button[]>(rate, "_stars");
        rate.OnRatingStarClick(stars[3]);
        // Half a second passes before the checks, so a delayed response still counts.
        Time.Advance(0.5f);
        Assert.StartsWith("market://", Application.OpenedUrls.Last());
        Assert.Equal(Color.gray, stars[4].targetGraphic.color);
        Assert.False(rate.gameObject.activeSelf);
        Assert.True(ContainerHolder.Container.Resolve<RateGameModule>().State.Never);

        // The second star, stars[1], on a reopened screen is expected to open the feedback screen
        // instead.
        _gui.Show<RateGameScreen>().OnRatingStarClick(stars[1]);
        Time.Advance(0.5f);
        Assert.True(_gui.Get<SendFeedbackScreen>().gameObject.activeSelf);
    }

    [Fact]
    public void SendFeedbackScreen_SendButtonWorksOnceFeedbackIsTypedThenQueuesItAndThanks()
    {
        var screen = Open<SendFeedbackScreen>();
        var send = Field<Button>(screen, "_sendButton");
        var queue = ContainerHolder.Container.Resolve<RequestQueue>().Pending;
        // With no feedback typed, the click must queue nothing.
        send.Click();
        Assert.Empty(queue);

        Field<TMPro.TMP_InputField>(screen, "_feedback").text = "Great game";
        send.Click();

        // The typed text travels in the queued request's SendFeedback description, and a thank-you
        // box replaces the form.
        Assert.Equal("Great game", queue.Single().Request.SendFeedback.description);
        Assert.Equal("ThanksForFeedback", _gui.Get<GenericMessageBoxScreen>().Def.Description);
        Assert.False(screen.gameObject.activeSelf);
    }

    [Fact]
    public void Match_RunsFromInitPlayerThroughFinishMatchIntoTheResultsScreen()
    {
        Scene.LoadBattle();
        var server = ContainerHolder.Container.Resolve<PhotonServerInterface>();

        // Messages arrive in phase order: InitPlayer, Skirmish with a 30-second warmup,
        // PrepareToStart, StartMatch, a scoreboard and FinishMatch.
        server.Receive(new DesertWarsServerMessage { InitPlayer = new InitPlayer() });
        server.Receive(new DesertWarsServerMessage { Skirmish = new Skirmish { WarmupDuration = 30 } });
        server.Receive(new DesertWarsServerMessage { PrepareToStart = new PrepareToStart() });
        server.Receive(new DesertWarsServerMessage { StartMatch = new StartMatch() });
        var score = new ScoreboardState { AlphaScore = 5 };
        // A single Alpha player with 2 frags and 5 pickups, so the results should read Destroyed 2
        // and MostPickups, and Winner Alpha should give Victory.
        score.Players.Add(new PlayerScore { PlayerId = 1, Team = Team.Alpha, Frags = 2, Score = 5, Pickups = 5 });
        server.Receive(new DesertWarsServerMessage { ScoreboardState = score });
        server.Receive(new DesertWarsServerMessage { FinishMatch = new FinishMatch { Winner = Team.Alpha } });
        // Twenty half-second steps make ten seconds, which gives the results screen time to
        // appear.
        for (var i = 0; i < 20; i++)
            Time.Advance(0.5f);

        Assert.True(_gui.Get<ResultsScreen>().gameObject.activeSelf);
        var results = ContainerHolder.Container.Resolve<BattleResultsModule>().Results;
        Assert.True(results.Victory);
        Assert.Equal(2, results.Destroyed);
        Assert.True(results.MostPickups);
        // The cooldown text is expected to be hidden, and the receive button then closes the
        // screen.
        Assert.False(Field<TMPro.TextMeshProUGUI>(_gui.Get<ResultsScreen>(), "_cooldownText").gameObject.activeInHierarchy);
        Field<Button>(_gui.Get<ResultsScreen>(), "_receiveButton").Click();
        Assert.False(_gui.Get<ResultsScreen>().gameObject.activeSelf);
    }

    [Fact]
    public void PremiumShop_TokenDealShortOfMoneyConvertsCrystalsAndRetriesTheDeal()
    {
        // Only 10 crystals are set before the shop opens.
        ContainerHolder.Container.Resolve<MoneyModule>().State.Real = 10;
        Open<PremiumShopScreen>();
        var box = _gui.Get<GenericMessageBoxScreen>();

        _gui.GetComponentsInChildren<TokenShopItem>()[0].Buy();
        // The first A press follows the token buy, and the next box is expected to show a cost of
        // 10 in hard-money sprites.
        box.OnButtonAClick();
        Assert.Equal("10 <sprite name=money_hard>", box.Def.Description);
        box.OnButtonAClick();
        // After two more presses, 10 Sedan tokens are expected, crystals and credits should total
        // zero, and slot 0 should be marked bought.
        box.OnButtonAClick();

        var money = ContainerHolder.Container.Resolve<MoneyModule>();
        Assert.Equal(10, money.Tokens("Sedan"));
        Assert.Equal(0, money.Real + money.Ingame);
        Assert.True(ContainerHolder.Container.Resolve<TokenShopModule>().GetItemInSlot(0).IsBought);
    }

    [Fact]
    public void PremiumShop_FreeChestOpensOnceADayThenOffersAnAd()
    {
        Open<PremiumShopScreen>();
        var free = _gui.GetComponentsInChildren<LootboxShopItem>()[0];

        free.OnClickFree();

        Assert.True(ContainerHolder.Container.Resolve<ChestAnimator>().gameObject.activeSelf);
        // The price label is expected to hold the key WhatchAd, spelled as it stands, once the
        // free chest is taken.
        Assert.Contains("WhatchAd", Field<TMPro.TextMeshProUGUI>(free, "Price").text);
    }

    [Fact]
    public void PremiumShop_ChestShortOfCrystalsSendsToTheShopAndPaidPacksStayUnpaid()
    {
        Open<PremiumShopScreen>();
        _gui.GetComponentsInChildren<LootboxShopItem>()[1].OnClickBuy();
        _gui.Get<GenericMessageBoxScreen>().OnButtonAClick();
        // CameFrom is static, so its value stays set across screens and across tests in the same
        // process.
        Assert.Equal("NotEnoughCrystals", PremiumShopScreen.CameFrom);

        _gui.GetComponentsInChildren<MoneyShopItem>()[0].OnClickBuy();
        _gui.GetComponentsInChildren<PremiumShopItem>()[0].OnClickBuy();
        // Neither buy completes a purchase here: crystals stay at zero, no subscription becomes
        // active and the best-offer marker stays hidden.
        Assert.Equal(0, ContainerHolder.Container.Resolve<MoneyModule>().Real);
        Assert.False(ContainerHolder.Container.Resolve<DesertWarsPurchaser>().IsAnySubscriptionActive());
        Assert.False(Field<GameObject>(_gui.GetComponentsInChildren<PremiumShopItem>()[0], "_bestOffer").activeSelf);
    }

    [Fact]
    public void PremiumShop_CrystalCardsClickOnceAndStopTheirCountdownsWhenDestroyed()
    {
        Open<PremiumShopScreen>();
        var cards = _gui.GetComponentsInChildren<MoneyShopItem>();
        // The first card is given the hard_pack_1 definition before it is clicked.
        cards[0].Def = ContainerHolder.Container.Resolve<DraviBex.SharedLogic.Definitions>().BankCardsDefs.First(d => d.Id == "hard_pack_1");
        // Events are cleared so that Assert.Single counts only this click.
        GameStatistics.Events.Clear();
        cards[0].GetComponent<Button>().Click();
        Assert.Single(GameStatistics.Events, e => e.StartsWith("ShopItemClick"));

        // The daily crystals claimed while the ad's cooldown runs: the ad's countdown ticks on.
        ContainerHolder.Container.Resolve<FreeStuffModule>().State.LastAdsHardMoneyTimestamp = ContainerHolder.Container.Resolve<SharedTime>().Now.Ticks;
        cards[1].OnClickFree();
        var price = Field<TMPro.TextMeshProUGUI>(cards[1], "Price");
        // The card is destroyed before its label is overwritten. "gone" surviving a one-second
        // step shows that the countdown no longer writes to the label.
        Object.Destroy(cards[1].gameObject);
        price.text = "gone";
        Time.Advance(1f);
        Assert.Equal("gone", price.text);
    }

    [Fact]
    public void QuestScreen_CompletedQuestPaysOutOnceAndMakesWayForANewOne()
    {
        // Three wins are registered, so the first quest is expected to show 3/3.
        for (var i = 0; i < 3; i++)
            SharedLogicCommand.BattleResultsModule.RegisterResult(new S.BattleResult { Victory = true }, false);
        Open<QuestScreen>();
        var item = _gui.GetComponentsInChildren<QuestPageItem>()[0];
        Assert.Equal("3/3", Field<TMPro.TextMeshProUGUI>(item, "_progress").text);
        var money = ContainerHolder.Container.Resolve<MoneyModule>();
        var before = money.Ingame;

        Field<Button>(item, "_getRevenueButton").Click();
        // A zero-length frame lets the reward and the quest swap take place.
        Time.Advance(0);

        // The quest is expected to pay 100 credits once, show the reward popup and be replaced by
        // a quest other than battle_victory_1.
        Assert.Equal(before + 100, money.Ingame);
        Assert.True(_gui.Get<QuestRewardPopupScreen>().gameObject.activeSelf);
        Assert.NotEqual("battle_victory_1", _gui.GetComponentsInChildren<QuestPageItem>()[0].QuestDef.Id);
    }

    [Fact]
    public void QuestScreen_RerollSwapsAQuestThenReportsItsCooldown()
    {
        Open<QuestScreen>();
        Field<Button>(_gui.GetComponentsInChildren<QuestPageItem>()[0], "_rerollButton").Click();
        Time.Advance(0);

        var item = _gui.GetComponentsInChildren<QuestPageItem>()[0];
        Assert.NotEqual("battle_victory_1", item.QuestDef.Id);
        // After a reroll, the new quest is expected to have its active state hidden.
        Assert.False(Field<GameObject>(item, "_activeState").activeSelf);
        // A second reroll during the cooldown is expected to show the time left, 0:59 here, in a
        // message box that its A button closes.
        Field<Button>(item, "_rerollButton").Click();
        Time.Advance(0);
        var box = _gui.Get<GenericMessageBoxScreen>();
        Assert.Equal("Next change in 0:59", box.Def.Description);
        box.OnButtonAClick();
        Assert.False(box.gameObject.activeSelf);
    }

    [Fact]
    public void ChatScreen_SendsUnderTheNameTheChangeNameScreenSet()
    {
        var names = Open<ChangeNameScreen>();
        Field<InputField>(names, "_inputField").text = "Robert";
        // Robert has 6 characters, within the length limits checked above, so it becomes the name
        // the chat sends under.
        names.TrySetNewName();
        var chat = Open<ChatScreen>();
        Field<InputField>(chat, "_inputField").text = "Hello all";

        Field<Button>(chat, "_sendMessageButton").Click();

        Assert.EndsWith("Robert: Hello all", Field<Text>(chat, "_messagesText").text);
        // After sending, the message ends with "Robert: Hello all" and the input field is emptied.
        Assert.Empty(Field<InputField>(chat, "_inputField").text);
    }

    [Fact]
    public void InputNavigator_TabMovesTheSelectionDownTheFormThenToTheFirstSelected()
    {
        var form = Open<SendFeedbackScreen>();
        Field<TMPro.TMP_InputField>(form, "_email").Select();

        // Tab stays held for three frames: after the first, the feedback field is expected to be
        // selected, and after two more, nothing is.
        Input.KeysDown.Add(KeyCode.Tab);
        Time.Advance(0);
        var afterEmail = EventSystem.current.currentSelectedGameObject;
        Time.Advance(0);
        Time.Advance(0);
        // The key is cleared so that it does not stay down for later frames.
        Input.KeysDown.Clear();

        Assert.Same(Field<TMPro.TMP_InputField>(form, "_feedback").gameObject, afterEmail);
        Assert.Null(EventSystem.current.currentSelectedGameObject);
    }

    [Fact]
    public void GameModePicker_ShowsOnlyTheObjectOfTheModeChosenLater()
    {
        Scene.LoadBattle();
        // The mode object is read before the mode changes, so the assertion checks the object
        // shown at load.
        var grabPoints = GameModePicker.instance.GameModeObject;

        GameModePicker.GameMode = GameMode.Tutorial;
        // GameMode is set after the battle loads, and one frame lets the picker switch to the
        // tutorial object.
        Time.Advance(0);

        Assert.False(grabPoints.gameObject.activeSelf);
        Assert.True(Field<TutorialGameMode>(GameModePicker.instance, "tutorialGameMode").gameObject.activeSelf);
    }

    [Fact]
    public void AgreementPopup_ShownAtEachStartUntilAccepted()
    {
        // The agreement flag is set to 0 so that the popup shows on the next load.
        PlayerPrefs.SetInt(AgreementPopup.agreed_key, 0);
        var popup = Scene.Load().Get<AgreementPopup>();
        Assert.True(popup.gameObject.activeSelf);

        popup.AcceptClick();

        Assert.Equal(1, PlayerPrefs.GetInt(AgreementPopup.agreed_key));
        Assert.False(popup.gameObject.activeSelf);
        // A fresh Scene.Load reads the stored flag, so the accepted popup stays hidden.
        Assert.False(Scene.Load().Get<AgreementPopup>().gameObject.activeSelf);
    }

    [Fact]
    public void ProfileScreen_ShowsTheNameLevelStatisticsAndMoney()
    {
        SharedLogicCommand.PlayerIdentity.SetPlayerName("Zedmund");
        SharedLogicCommand.BattleResultsModule.RegisterResult(new S.BattleResult { Victory = true }, false);
        SharedLogicCommand.GameStatisticsModule.AddKill();
        SharedLogicCommand.GameStatisticsModule.AddPlayedGames();
        ContainerHolder.Container.Resolve<MoneyModule>().AddReal(7);

        var profile = Open<ProfileScreen>();

        // Field names and expected texts pair by position. There is one win, one kill, one game
        // and 7 crystals from above, and with zero deaths the kill/death coefficient is expected
        // to read 1.00.
        Assert.Equal(new[] { "Zedmund", "1", "5", "1", "0", "1.00", "0.0 mi", "1", "50", "7" },
            new[] { "_playerName", "_level", "_cups", "_totalKills", "_totalDeaths", "_killDeathCoeff", "_travelledDistance", "_playedGames", "_credits", "_crystalls" }
                .Select(f => Field<Text>(profile, f).text));
    }

    /// <summary>A GrabPoints match that has started, with the player's car placed.</summary>
    private static PhotonServerInterface StartMatch()
    {
        Scene.LoadBattle();
        var server = ContainerHolder.Container.Resolve<PhotonServerInterface>();
        server.Receive(new DesertWarsServerMessage { InitPlayer = new InitPlayer() });
        server.Receive(new DesertWarsServerMessage { SpawnPlayer = new SpawnPlayer() });
        server.Receive(new DesertWarsServerMessage { StartMatch = new StartMatch() });
        return server;
    }

    [Fact]
    public void Match_PlayersCarCountsDownForItsTeam()
    {
        var server = StartMatch();
        // The countdown belongs to Beta while the player is Alpha, so the HUD is expected to show
        // the enemy countdown.
        server.Receive(new DesertWarsServerMessage { CountdownStart = new CountdownStart { Team = Team.Beta } });

        Assert.Equal(Team.Alpha, CarScript.Player.Team);
        Assert.Equal("ENEMY_COUNTDOWN", Field<TMPro.TextMeshProUGUI>(_gui.Get<HUD>(), "_statusText").text);
    }

    [Fact]
    public void Match_DestroyedCarComesBackAfterTheCountdownOrForACrystal()
    {
        StartMatch();
        var car = CarScript.Player;
        var respawn = _gui.Get<RespawnScreen>();
        var paid = Field<GameObject>(respawn, "_paidRespawnButton").GetComponent<Button>();
        var status = Field<TMPro.TextMeshProUGUI>(_gui.Get<HUD>(), "_statusText");
        var money = ContainerHolder.Container.Resolve<MoneyModule>();

        car.Die();
        Assert.Equal("inGameHints_onDeath", status.text);
        Assert.True(_gui.Get<HUD>().Respawning);
        // The paid respawn button is expected to be non-interactable right after the first death.
        Assert.False(paid.interactable);
        // Nine one-second steps end the free countdown, which brings the car back and restores the
        // objective hint.
        for (var i = 0; i < 9; i++)
            Time.Advance(1f);
        Assert.True(car.gameObject.activeSelf);
        Assert.False(respawn.gameObject.activeSelf);
        Assert.Equal("CUBES_cubes_to_win", status.text);

        // With one crystal, the paid respawn brings the car back at once and spends the crystal.
        money.State.Real = 1;
        car.Die();
        paid.Click();
        Assert.True(car.gameObject.activeSelf);
        Assert.Equal(0, money.Real);
        var bar = Field<Image>(respawn, "_progressbar");
        // The fill is taken after the paid respawn, and an unchanged value a second later shows
        // the bar has stopped.
        var fill = bar.fillAmount;
        Time.Advance(1f);
        Assert.Equal(fill, bar.fillAmount);
        // Both deaths are expected to count.
        Assert.Equal(2, ContainerHolder.Container.Resolve<GameStatisticsModule>().Deaths);
    }

    [Fact]
    public void Match_SecondBattleReplacesTheFirstSoAResultIsRegisteredOnce()
    {
        Scene.LoadBattle();
        // Loading the battle twice must leave one active battle, so one FinishMatch should record
        // one win.
        Scene.LoadBattle();
        var server = ContainerHolder.Container.Resolve<PhotonServerInterface>();
        server.Receive(new DesertWarsServerMessage { InitPlayer = new InitPlayer() });
        server.Receive(new DesertWarsServerMessage { FinishMatch = new FinishMatch { Winner = Team.Alpha } });
        for (var i = 0; i < 20; i++)
            Time.Advance(0.5f);

        Assert.Equal(1, ContainerHolder.Container.Resolve<ExperienceModule>().MatchesWon);
    }

    [Fact]
    public void DebugGameMode_SetupButtonPlacesAStillTargetCarAndTimesTheShootingAtIt()
    {
        var range = Scene.LoadDebug();

        // Pressed is set for one frame and then cleared, so the button counts as pressed once.
        GUI.Pressed = "Setup 2 --";
        Time.Advance(0);
        GUI.Pressed = null;
        Time.Advance(0);
        var bot = CarScript.PlayersList.Last(car => car.IsBot);
        CarScript.Player.GetComponentInChildren<Forge3D.F3DFXController>().IsShooting = true;
        Time.Advance(1f);

        // botStawnPoints, spelled as it stands, gives the bot's expected position at index 1.
        Assert.Equal(range.botStawnPoints[1].position, bot.transform.position);
        Assert.Equal(Team.TEAM_2, bot.Team);
        Assert.False(bot.GetComponent<VehicleBotInput>().enabled);
        // One second of shooting is expected to produce 1.00 as the only label drawn.
        Assert.Equal("1.00", GUI.Labels.Single());
    }

    [Fact]
    public void Tutorial_HighlightsItsControlOnItsScreenAndMovesOnWhenTheControlIsTapped()
    {
        var chat = _gui.Get<ChatScreen>();
        var send = Field<Button>(chat, "_sendMessageButton");
        Scene.AddTutorial(chat, "_sendMessageButton", TutorialStep.CanUpgradeSniper);
        Open<ChatScreen>();
        Time.Advance(0);
        // The parent is read before the click because the button is moved back afterwards. Being
        // under TutorialBackground marks it as highlighted.
        var highlighted = send.transform.parent == _gui.Get<TutorialBackground>().transform;

        send.Click();
        // Two one-second steps let the tutorial put the button back, hide the background and
        // advance to Contract.
        Time.Advance(1f);
        Time.Advance(1f);

        Assert.True(highlighted);
        Assert.Same(chat.transform, send.transform.parent);
        Assert.False(_gui.Get<TutorialBackground>().gameObject.activeSelf);
        Assert.Equal(TutorialStep.Contract, ContainerHolder.Container.Resolve<TutorialModule>().CurrentStep);
    }

    [Fact]
    public void PremiumShop_PointerOnACrateShowsItsHintAndElsewhereHidesIt()
    {
        var shop = Open<PremiumShopScreen>();
        var hint = _gui.Get<BalloonHint>();
        // Builds a pointer event whose raycast hits the named private object of the shop.
        PointerEventData On(string field) => new PointerEventData(EventSystem.current)
            { pointerCurrentRaycast = new RaycastResult { gameObject = Field<GameObject>(shop, field) } };

        shop.OnPointerDown(On("_freeCrate"));
        var text = Field<TMPro.TextMeshProUGUI>(hint, "_hintText").text;
        // A press on the blocker is expected to hide the hint that the crate press showed.
        shop.OnPointerDown(On("_blocker"));

        Assert.Equal("A crate holds random rewards.", text);
        Assert.False(Field<GameObject>(hint, "_hintObj").activeSelf);

        hint.ShowBalloonHint(On("_freeCrate"), new ChestsRewardDef { ItemType = "tokens", ItemId = "Buggy" });
        // The token hint is built from the rarity key, the car's name key and the reward type.
        Assert.Equal("<color=#4C99FFFF>rarity_female_1</color> buggy_name tokens unlock and upgrade the car.",
            Field<TMPro.TextMeshProUGUI>(hint, "_hintText").text);
    }

    [Fact]
    public void AnimatedInt_CountsUpToItsTargetAtASpeedBelowOneAFrame()
    {
        var counter = new GameObject("Counter").AddComponent<AnimatedInt>();
        counter.text = "0";
        // With _speed at 50 per second, each 1/60-second frame moves about 0.83, below one a
        // frame, so fractions must carry over. Ten frames add up to about 8.3, past the target of
        // 3.
        typeof(AnimatedInt).GetField("_speed", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(counter, 50);
        counter.TargetValue = 3;
        Messages.WakeUp(counter.gameObject);
        for (var i = 0; i < 10; i++)
            Time.Advance(1 / 60f);
        Assert.Equal("3", counter.text);
    }
}
