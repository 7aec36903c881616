/*
 * Drives one client's side of a networked match from server messages. OnServerMessage routes each
 * DesertWarsServerMessage to a virtual State handler, and subclasses override the handlers they
 * need. The handlers move the match through warm-up, pre-start, start, finish and cleanup,
 * updating the HUD, the PreparingToStart and MatchStarted flags, and room openness on the master
 * client. Finishing records results and statistics, then MatchEndSequence slows time, shows the
 * victory or defeat screen, destroys the cars and returns to the main menu; a Cleanup message
 * takes the same exit directly. Awake fills the [Dependency] fields through the container, and
 * SafeStart subscribes to the scoreboard, server-message and pickup events.
 */
namespace DesertWars
{
   using System;
   using System.Collections;
   using System.Collections.Generic;
   using System.Globalization;
   using System.Linq;
   using DarkTonic.MasterAudio;
   using DraviBex.Localization;
   using DraviBex.SharedLogicClient;
   using DraviBex.SharedLogicClient.Infrastructure.Services;
   using DraviBex.SharedLogic.Modules;
   using DraviBex.UI;
   using TestPlugins.DesertWars.Protobuff;
   using UnityDI;
   using UnityEngine;
   using Random = UnityEngine.Random;

   public abstract class GameModeBase : InitableMonoBehaviour
   {
      private const int WarmingDuration = 30;
      /// <summary>
      /// Both actions start as empty delegates, so StateCountdownStart and StateFinishMatch can
      /// invoke them without a null check even when nothing is subscribed.
      /// </summary>
      public Action OnCountdownStart = () => {};
      public Action GameEnded = () => { };
      [SerializeField]
      public Transform overviewCameraPosition;
      [SerializeField]
      protected Widget3dSpawner _hudPositionIndicator;
      [SerializeField]
      protected CubeSpawnPoint[] _cubeSpawnPoints;
      [SerializeField]
      protected string _pickablePrefabName = "pickable_barrel";
      [SerializeField]
      protected string _pickableHealPrefabName = "pickable_heal";
      [SerializeField]
      protected string _pickableDamagePrefabName = "pickable_damage";
      [SerializeField]
      protected string _pickableGodmodePrefabName = "pickable_godmode";
      [SerializeField]
      protected string _pickableBarrierPrefabName = "pickable_barrier";
      [Dependency]
      protected TutorialModule _tutorialModule;
      [Dependency]
      protected BattleResultsCollector _battleResultsCollector;
      [Dependency]
      protected Gui _gui;
      [Dependency]
      protected SpawnPoints _spawnPoints;
      [Dependency]
      protected ScoreboardStateHolder _scoreboardStateHolder;
      [Dependency]
      protected PhotonServerInterface _photonServerInterface;
      [Dependency]
      protected LocalizationData _localizationData;
      [Dependency]
      protected MusicController _musicController;
      [Dependency]
      protected DesertWarsPurchaser _purchaser;
      [Dependency]
      protected global::SessionStatistics _sessionStatistics;

      protected HUD _hud;
      protected RespawnScreen _startingMatchScreen;

      /// <summary>
      /// Seconds handed to the starting-match screen in StatePrepareToStart.
      /// </summary>
      protected float MatchStartDelay = 3f;

      protected int BotCount;
      protected DateTime MatchStartTime;

      /// <summary>
      /// PreparingToStart is true from StatePrepareToStart until StateStartMatch and blocks
      /// movement through IsMovingAllowed; MatchStarted turns true in StateStartMatch and gates
      /// pickup spawning and the score display in Update.
      /// </summary>
      public bool PreparingToStart;
      public bool MatchStarted;

      /// <summary>
      /// Tracks whether each cube spawn point is free. SafeStart adds every point as true, and a
      /// picked-up pickup sets its point back to true.
      /// </summary>
      protected Dictionary<CubeSpawnPoint, bool> _spawnPointAvailability = new Dictionary<CubeSpawnPoint, bool>();


      /// <summary>
      /// Sets availability for the spawn point at index id in _cubeSpawnPoints. An id at or past
      /// the array length throws with a message giving both numbers; a negative id fails at the
      /// array index with IndexOutOfRangeException instead.
      /// </summary>
      public void SetSpawnAvailability(int id, bool isAvailable)
      {
         if (id >= _cubeSpawnPoints.Length)
         {
            throw new Exception("ID is out of range (" + id + " out of " + _cubeSpawnPoints.Length + ")");
         }

         _spawnPointAvailability[_cubeSpawnPoints[id]] = isAvailable;
      }

      private void Awake()
      {
         // Fills the [Dependency] fields of this component from the shared container.
         ContainerHolder.Container.BuildUp(this);
      }

      protected int AvailablePlayers
      {
         get { return _scoreboardStateHolder.PlayersCount; }
      }

      /// <summary>
      /// A cached wait object that WaitAndRemoveBigText reuses for each one-second step; the wait
      /// follows Time.timeScale.
      /// </summary>
      protected UnityEngine.WaitForSeconds OneSecond = new WaitForSeconds(1f);
      /// <summary>
      /// Filled from the room's Guid custom property in StateInitPlayer and empty until then.
      /// </summary>
      protected string MatchGuid = string.Empty;

      protected override void SafeStart()
      {
         base.SafeStart();

         _scoreboardStateHolder.OnUpdateState += OnScoreboardStateUpdatedInt;
         _photonServerInterface.OnServerMessage += OnServerMessage;

         PickupItem.PickedUp += OnPickedUp;

         // Dictionary.Add throws on a repeated key, so a spawn point listed twice in
         // _cubeSpawnPoints makes this loop throw ArgumentException.
         for (var i = 0; i < _cubeSpawnPoints.Length; i++)
         {
            _spawnPointAvailability.Add(_cubeSpawnPoints[i], true);
         }
      }

      /// <summary>
      /// The event's int is used as an index into _cubeSpawnPoints, so that spawn point becomes
      /// available again.
      /// </summary>
      private void OnPickedUp(int spawnPointId)
      {
         SetSpawnAvailability(spawnPointId, true);
      }

      private void OnScoreboardStateUpdatedInt()
      {
         // Only the object whose Mode matches the picked mode passes scoreboard updates on to the
         // overridable handler.
         if (GameModePicker.GameMode != Mode)
         {
            return;
         }

         OnScoreboardStateUpdated();
      }

      protected virtual void OnScoreboardStateUpdated()
      {

      }

      protected void ResetAllCars()
      {
         foreach (var car in CarScript.PlayersList)
         {
            car.ResetBeforeMatch();
         }
      }

      private Coroutine _clearBigTextRoutine;

      /// <summary>
      /// Dispatches a server message to one State handler. The fields are checked in this order and
      /// the first non-null one wins, so a message with several fields set reaches only the
      /// earliest handler. Messages arriving while another mode is picked are dropped.
      /// TeamDeathmatchInitialize is accepted and ignored, and a message with none of these fields
      /// set throws NotImplementedException.
      /// </summary>
      protected virtual void OnServerMessage(DesertWarsServerMessage message)
      {
         if (GameModePicker.GameMode != Mode)
         {
            return;
         }

         if (message.InitPlayer != null)
         {
            StateInitPlayer(message.InitPlayer);
         }
         else if (message.SpawnPlayer != null)
         {
            StateSpawnPlayer(message.SpawnPlayer);
         }
         else if (message.Skirmish != null)
         {
            StateSkirmish(message.Skirmish);
         }
         else if (message.PrepareToStart != null)
         {
            StatePrepareToStart(message.PrepareToStart);
         }
         else if (message.StartMatch != null)
         {
            StateStartMatch(message.StartMatch);
         }
         else if (message.CountdownStart != null)
         {
            StateCountdownStart(message.CountdownStart);
         }
         else if (message.CountdownCancel != null)
         {
            StateCountdownCancel(message.CountdownCancel);
         }
         else if (message.CountdownTick != null)
         {
            StateCountdownTick(message.CountdownTick);
         }
         else if (message.SuddenDeath != null)
         {
            StateSuddenDeath(message.SuddenDeath);
         }
         else if (message.FinishMatch != null)
         {
            StateFinishMatch(message.FinishMatch);
         }
         else if (message.ShowStats != null)
         {
            StateShowStats(message.ShowStats);
         }
         else if (message.Cleanup != null)
         {
            StateCleanup(message.Cleanup);
         }
         else if (message.SpawnPickable != null)
         {
            StateSpawnPickable(message.SpawnPickable);
         }
         else if (message.ScoreboardState != null)
         {
            StateScoreboardState(message.ScoreboardState);
         }
         else if (message.BeforeStartCountodountStarted != null)
         {
            StateBeforeStartCountdownStarted(message.BeforeStartCountodountStarted);
         }
         else if (message.TeamDeathmatchInitialize != null)
         {
         }
         else
         {
            throw new NotImplementedException();
         }
      }

      /// <summary>
      /// Pickups may spawn only after StartMatch has set MatchStarted.
      /// </summary>
      public virtual bool IsSpawnPickupsAllowed()
      {
         return MatchStarted;
      }

      /// <summary>
      /// Movement is blocked between PrepareToStart and StartMatch.
      /// </summary>
      public virtual bool IsMovingAllowed()
      {
         return !PreparingToStart;

      }

      /// <summary>
      /// Shows the HUD and clears its text, timer, countdown, health display and both team scores.
      /// It starts a new battle in the results collector and stores the room's Guid; the as cast
      /// leaves null if that property is not a string.
      /// </summary>
      protected virtual void StateInitPlayer(InitPlayer initPlayer)
      {
         _hud = _gui.Show<HUD>(GuiScreenType.Widget, false);
         _hud.SetBigText(string.Empty, 0f);
         _hud.SetTime(0);
         _hud.SetCountdownTick(string.Empty);
         _hud.HealthVisible = false;
         _hud.ClearHud();
         _hud.SetPoints(Team.Alpha, 0);
         _hud.SetPoints(Team.Beta, 0);
         _battleResultsCollector.OnNewBattleStarted();
         MatchGuid = PhotonNetwork.room.CustomProperties["Guid"] as string;
      }

      /// <summary>
      /// Places the local player's car: the car prefab, owned by this client, with the active car
      /// and its weapon, in the player's team.
      /// </summary>
      protected virtual void StateSpawnPlayer(SpawnPlayer spawnPlayer)
      {
         var carGo = (GameObject) Instantiate(Resources.Load("Car"));
         var view = carGo.GetComponent<PhotonView>();
         view.ownerId = PhotonNetwork.player.ID;
         view.viewID = PhotonNetwork.AllocateViewID();
         carGo.GetComponent<CarScript>().SpawnCar(_carsModule.ActiveCarClone, PhotonNetwork.player.GetTeam(), 0, false);
      }

      /// <summary>
      /// During warm-up the master client opens the room so players can still join, and
      /// StatePrepareToStart closes it again. The HUD shows the current player count against the
      /// room maximum and starts the warm-up timer from WarmupDuration.
      /// </summary>
      protected virtual void StateSkirmish(Skirmish skirmish)
      {
         if (PhotonNetwork.isMasterClient && PhotonNetwork.room != null)
         {
            PhotonNetwork.room.IsOpen = true;
         }

         if (PhotonNetwork.room != null)
         {
            _hud.SetSkirmishPlayers(AvailablePlayers, PhotonNetwork.room.MaxPlayers);
            _hud.SetStatusText(string.Empty);
         }
         _hud.StartWarmingTimer(skirmish.WarmupDuration, false);
      }

      /// <summary>
      /// Starts the pre-match phase. It plays battle music and closes the room on the master
      /// client. Bots are counted before the cars are reset, so BotCount is ready for the start
      /// statistics. The HUD is replaced by a full-screen starting screen that runs for
      /// MatchStartDelay seconds, and PreparingToStart blocks movement.
      /// </summary>
      protected virtual void StatePrepareToStart(PrepareToStart prepareToStart)
      {
         _musicController.PlayRandomBattleMusic();

         if (PhotonNetwork.isMasterClient && PhotonNetwork.room != null)
         {
            PhotonNetwork.room.IsOpen = false;
         }
         BotCount = CarScript.PlayersList.Count(c=> c.IsBot);
         ResetAllCars();
         _gui.Hide<HUD>(false);
         
         _startingMatchScreen = _gui.Show<RespawnScreen>(GuiScreenType.FullScreen, false);
         
         _startingMatchScreen.Setup(_localizationData.Get("Startingmatch"), _localizationData.Get("Getready"), MatchStartDelay, () =>
         {
            UnityEngine.Debug.Log("Match is started!!!!");
         }, true);
         PreparingToStart = true;
      }

      /// <summary>
      /// Hides the starting screen if one was shown and rebuilds the HUD with zero scores and
      /// cleared texts. It sets MatchStarted, lifts the movement block, and resets the travelled
      /// distance and MatchStartTime. StateFinishMatch and OnLeaveBattle later read these values for
      /// distance and duration.
      /// </summary>
      protected virtual void StateStartMatch(StartMatch startMatch)
      {
         _battleResultsCollector.OnNewBattleStarted();
         if (_startingMatchScreen != null)
         {
            _gui.Hide(_startingMatchScreen.gameObject, false);
         }

         _hud = _gui.Show<HUD>(GuiScreenType.Widget, false);
         _hud.SetPoints(Team.Alpha, 0);
         _hud.SetPoints(Team.Beta, 0);
         _hud.Respawning = false;
         _hud.ClearHud();
         _hud.SetBigText(string.Empty, 0f);
         _hud.SetCountdownTick(string.Empty);
         _hud._barrelCounter.SetActive(true);
         
         MatchStarted = true;
         PreparingToStart = false;
         CarRestoreScript.TotalDistancePlayer = 0;
         MatchStartTime = DateTime.UtcNow;

         // During the tutorial's Contract step only a tutorial step is logged. Otherwise the
         // battle start is logged with the active car, weapon, upgrade levels, mode, bot count and
         // room Guid.
         if (_tutorialModule.CurrentStep == TutorialStep.Contract)
         {
            GameStatistics.OnTutorialStatStep("Battle_Started");

         }
         else
         {
            var currentCar = _carsModule.ActiveCarClone;
            GameStatistics.OnBattleStarted(
                currentCar.CarId,
                currentCar.MainWeaponId,
                _carsModule.CurrentCarUpgrade.Level,
                _carsModule.CurrentWeaponUpgrade.Level,
                GameModePicker.GameMode.ToString(),
                BotCount,
                PhotonNetwork.room.CustomProperties["Guid"] as string,
                global::SessionStatistics.SessionNumber);
         }
         // Every car's respawn timer restarts at the match start.
         foreach (var car in CarScript.PlayersList)
         {
            car.ResetRespawnTimer();
         }
      }

      protected virtual void StateCountdownStart(CountdownStart countdownStart)
      {
         OnCountdownStart();
      }

      protected virtual void StateCountdownCancel(CountdownCancel countdownCancel)
      {
         _hud.SetBigText(string.Empty, 0f);
         _hud.SetCountdownTick(string.Empty);
      }

      protected virtual void StateCountdownTick(CountdownTick countdownTick)
      {
         _hud.SetBigText(string.Empty, 0f);
         // Shows one less than the server's Time and never less than zero, so Time 3 shows 2 while
         // Time 1 and Time 0 both show 0. The second argument tells the HUD whether the counting
         // team is the local player's.
         _hud.SetCountdownTick(Mathf.Max(countdownTick.Time - 1, 0).ToString(CultureInfo.InvariantCulture), countdownTick.Team == CarScript.PlayerTeam);
      }

      protected virtual void StateSpawnPickable(SpawnPickable spawnPickable)
      {

      }

      protected virtual void StateScoreboardState(ScoreboardState scoreboardState)
      {

      }

      protected virtual void StateSuddenDeath(SuddenDeath suddenDeath)
      {

      }

      /// <summary>
      /// Switches the warm-up timer to the pre-start countdown. BeforeStartDelay is divided by 1000
      /// before use, so 5000 becomes 5. If no HUD has been shown yet, the message has no effect.
      /// </summary>
      protected virtual void StateBeforeStartCountdownStarted(BeforeStartCountodountStarted beforeStartCountodountStarted)
      {
         var countdown = beforeStartCountodountStarted.BeforeStartDelay / 1000;
         if (!_hud)
         {
            return;
         }
         _hud.StopWarmingTimer(false);
         _hud.StartWarmingTimer(countdown, true);
      }

      /// <summary>
      /// Closes any open dialog, raises GameEnded, and decides victory by comparing the winner with
      /// the local player's team.
      /// </summary>
      protected virtual void StateFinishMatch(FinishMatch finishMatch)
      {
         if(_gui.AnyVisibleDialog)
            _gui.Close(_gui.TopDialog.gameObject);

         GameEnded();

         var isVictory = finishMatch.Winner == PhotonNetwork.player.GetTeam();
         var id = PhotonNetwork.player.ID;

         // The results collector is filled before the result is registered. Most kills is set in
         // every mode, MVP only in TeamDeathmatch and most pickups only in GrabPoints. Collected
         // is set from the player's score before OnBattleEnd runs.
         _battleResultsCollector.SetMostKills(_scoreboardStateHolder.IsMostFrags(id));

         if (GameModePicker.GameMode == GameMode.TeamDeathmatch)
         {
            _battleResultsCollector.CheckForMVP();
         }
         if (GameModePicker.GameMode == GameMode.GrabPoints)
         {
            _battleResultsCollector.SetMostPickups(_scoreboardStateHolder.IsMostPickups(id));
         }

         _battleResultsCollector.BattleResult.Collected = _scoreboardStateHolder.GetScore(id);
         _battleResultsCollector.OnBattleEnd(isVictory);
         // Registers the result together with the subscription flag, adds the travelled distance
         // truncated to an int, and counts one more played game.
         SharedLogicCommand.BattleResultsModule.RegisterResult(_battleResultsCollector.BattleResult, _purchaser.IsAnySubscriptionActive());
         SharedLogicCommand.GameStatisticsModule.AddTravelledDistance((int) CarRestoreScript.TotalDistancePlayer);
         SharedLogicCommand.GameStatisticsModule.AddPlayedGames();

         // StartCoroutine returns at the coroutine's first yield, so the rest of this method runs
         // while the end sequence is still under way.
         StartCoroutine(MatchEndSequence(isVictory));

         if (_tutorialModule.CurrentStep == TutorialStep.Contract)
         {
            GameStatistics.OnTutorialStatStep("Battle_Ended");

         }
         else
         {
            var car = _carsModule.ActiveCarClone;
            // Duration is the whole seconds since the MatchStartTime set in StateStartMatch.
            GameStatistics.OnBattleEnded(
                car.CarId,
                car.MainWeaponId,
                GameModePicker.GameMode.ToString(),
                isVictory,
                (int)(DateTime.UtcNow - MatchStartTime).TotalSeconds,
                _scoreboardStateHolder.GetScore(id),
                _scoreboardStateHolder.GetFrags(id),
                _scoreboardStateHolder.GetDeaths(id),
                PhotonNetwork.room.CustomProperties["Guid"] as string);
         }



         if (_sessionStatistics != null)
         {
            _sessionStatistics.OnMatchFinished(isVictory);
         }
      }

      protected virtual void StateShowStats(ShowStats showStats)
      {

      }

      /// <summary>
      /// Destroys the cars and pickups, closes the statistics screen and leaves for the main menu
      /// through GoToResults, the same exit that MatchEndSequence takes.
      /// </summary>
      protected virtual void StateCleanup(Cleanup cleanup)
      {
         DestroyAllCars();
         DestroyAllPickups();
         _gui.Close<MatchStatisticScreen>();
         GoToResults();
      }

      /// <summary>
      /// Only the master client destroys the network pickup objects; every client then empties both
      /// static pickup lists.
      /// </summary>
      private static void DestroyAllPickups()
      {
         if (PhotonNetwork.isMasterClient)
         {
            foreach (PickupItem pickup in PickupItem.AllPickupItems)
            {
               PhotonNetwork.Destroy(pickup.gameObject);
            }
         }

         PickupItem.DisabledPickupItems.Clear();
         PickupItem.AllPickupItems.Clear();
      }

      /// <summary>
      /// Maps a pickup type to its prefab name. Random is first replaced by Random.Range(2, 4); its
      /// integer upper bound is exclusive, so the result is the PickableType with value 2 or 3. A
      /// type with no case here throws NotSupportedException.
      /// </summary>
      protected string GetPickupPrefabName(PickableType pickupType)
      {
         if (pickupType == PickableType.Random)
         {
            pickupType = (PickableType)Random.Range(2, 4);
         }

         switch (pickupType)
         {
            case PickableType.Barrel:
               return _pickablePrefabName;
            case PickableType.Health:
               return _pickableHealPrefabName;
            case PickableType.Damage:
               return _pickableDamagePrefabName;
            case PickableType.Barrier:
               return _pickableBarrierPrefabName;
            default:
               throw new NotSupportedException(pickupType.ToString());
         }
      }

      /// <summary>
      /// Plays out the end of the match and then leaves it. The loop uses unscaled delta time
      /// because it is lowering the time scale itself. Time.timeScale drops by 1.5 and the HUD
      /// alpha by 5 per real second. Starting from 1, the scale reaches 0.25 after about half a
      /// second, and the HUD has faded out after about 0.2 seconds.
      /// </summary>
      protected IEnumerator MatchEndSequence(bool victory)
      {
         _gui.Hide<MatchStatisticScreen>(false);
         var canvasGroup = _gui.Get<HUD>().GetComponent<CanvasGroup>();

         while(Time.timeScale > 0.25f)
         {
            var currentTimescale = Time.timeScale;
            currentTimescale -= Time.unscaledDeltaTime * 1.5f;
            Time.timeScale = Mathf.Clamp(currentTimescale, 0f, 1f);
            canvasGroup.alpha -= Time.unscaledDeltaTime * 5f;
            yield return null;         
         }       
         // The matching sound plays and the victory or defeat screen is shown. Its Animator is
         // then polled each frame until layer 0 reaches 0.99 of its normalized time.
         Animator animator = null;
         MasterAudio.PlaySound(victory ? "Victory" : "Defeat");
         if (victory)
         {
            VictoryScreen victoryScreen = _gui.Show<VictoryScreen>(GuiScreenType.Widget, false);
            animator = victoryScreen.GetComponent<Animator>();
         }
         else
         {
            DefeatScreen defeatScreen = _gui.Show<DefeatScreen>(GuiScreenType.Widget, false);
            animator = defeatScreen.GetComponent<Animator>();
         }
         var state = animator.GetCurrentAnimatorStateInfo(0);
         while (state.normalizedTime < 0.99)
         {
            state = animator.GetCurrentAnimatorStateInfo(0);
            yield return null;
         }
         // Hiding both screens covers either outcome. The time scale returns to 1 before the cars
         // are destroyed and the menu loads.
         _gui.Hide<VictoryScreen>(false);
         _gui.Hide<DefeatScreen>(false);

         Time.timeScale = 1f;
         DestroyAllCars();
         GoToResults();
      }

      private void DestroyAllCars()
      {
         // Iterates over a copy, so the loop is unaffected if destroying a car changes
         // PlayersList.
         var playersCars = CarScript.PlayersList.ToArray();

         foreach (var car in playersCars)
         {
            car.DestroyCar();
         }
      }

      /// <summary>
      /// Removes the three handlers added in SafeStart and clears the HUD if one was shown.
      /// </summary>
      protected virtual void OnDestroy()
      {
         _scoreboardStateHolder.OnUpdateState -= OnScoreboardStateUpdatedInt;
         _photonServerInterface.OnServerMessage -= OnServerMessage;
         PickupItem.PickedUp -= OnPickedUp;
         if (_hud != null)
         {
            _hud.ClearHud();
         }
      }

      /// <summary>
      /// Runs each frame while in a room with a HUD. Before the match it shows the player count
      /// against room capacity; after the start it shows both team scores from the scoreboard.
      /// </summary>
      private void Update()
      {
         if(PhotonNetwork.room == null || _hud == null)
         {
            return;
         }

         if (!MatchStarted)
         {
            _hud.SetSkirmishPlayers(AvailablePlayers, PhotonNetwork.room.MaxPlayers);
         }
         else
         {
            _hud.SetPoints(Team.Alpha, _scoreboardStateHolder.GetTeamScore(Team.Alpha));
            _hud.SetPoints(Team.Beta, _scoreboardStateHolder.GetTeamScore(Team.Beta));
         }
      }

      [Dependency]
      private DesertWarsConfig _config;

      /// <summary>
      /// Disconnects from Photon and loads the main menu. The flag passed is true when the config
      /// disables the tutorial or the player has won at least one match.
      /// </summary>
      private void GoToResults()
      {
         PhotonNetwork.Disconnect();

         var menuInitializer = ContainerHolder.Container.Resolve<MenuInitializer>();
         menuInitializer.GotoMainMenu(_config.DisableTutorial || _expModule.MatchesWon > 0);
      }

      /// <summary>
      /// Back-button exits are handled only while this object is enabled, so a mode object that
      /// GameModePicker has deactivated reports no abandonment.
      /// </summary>
      private void OnEnable()
      {
         BackButtonHandler.OnExitToMenu += OnExitToMenu;
         BackButtonHandler.OnExitGame += OnExitGame;
      }

      private void OnDisable()
      {
         BackButtonHandler.OnExitToMenu -= OnExitToMenu;
         BackButtonHandler.OnExitGame -= OnExitGame;
      }

      /// <summary>
      /// Pausing the app is reported as an ExitGame abandonment.
      /// </summary>
      private void OnApplicationPause(bool paused)
      {
         if (paused)
         {
            OnLeaveBattle("ExitGame");
         }
      }

      private void OnExitToMenu()
      {
         OnLeaveBattle("ExitToMenu");
      }

      private void OnExitGame()
      {
         OnLeaveBattle("ExitGame");
      }

      [Dependency]
      protected CarsModule _carsModule;

      [Dependency]
      protected ExperienceModule _expModule;

      /// <summary>
      /// Sends abandonment statistics: seconds since MatchStartTime (0 while the match has not
      /// started), the abandon type, the local player's frags, deaths and score, the active car and
      /// weapon, and the room Guid. It does not leave the room itself.
      /// </summary>
      public void OnLeaveBattle(string abandonType)
      {
         Debug.LogError("OnLeaveBattle : " + abandonType);
         var car = _carsModule.ActiveCarClone;
         var id = PhotonNetwork.player.ID;
         GameStatistics.OnBattleAbandoned(
            MatchStarted ? (int)(DateTime.UtcNow - MatchStartTime).TotalSeconds : 0,
            abandonType,
            _scoreboardStateHolder.GetFrags(id),
            _scoreboardStateHolder.GetDeaths(id),
            _scoreboardStateHolder.GetScore(id),
            
            car.CarId,
            car.MainWeaponId,
            PhotonNetwork.room.CustomProperties["Guid"] as string
            );
      }

      /// <summary>
      /// Clears the big HUD text after delay seconds. Any pending clear is stopped first, so only
      /// the latest call takes effect. With delay 0 the text is cleared at once, because the
      /// coroutine reaches no yield.
      /// </summary>
      protected void ClearBigText(int delay = 3)
      {
         if (_clearBigTextRoutine != null)
         {
            StopCoroutine(_clearBigTextRoutine);
         }
         _clearBigTextRoutine = StartCoroutine(WaitAndRemoveBigText(delay));
      }

      private IEnumerator WaitAndRemoveBigText(int delay = 3)
      {
         for (var i = 0; i < delay; i++)
         {
            yield return OneSecond;
         }
         _hud.SetBigText(string.Empty, 0f);
      }

      /// <summary>
      /// Mode identifies the subclass. OnServerMessage and the scoreboard handler compare it with
      /// GameModePicker.GameMode, and GameModePicker uses it to choose which object to activate.
      /// </summary>
      public abstract bool IsDropItemsAllowed { get; }
      public abstract GameMode Mode { get; }

      public abstract void OnPlayerDeath();

      public abstract void OnPlayerRespawn();
   }
}
