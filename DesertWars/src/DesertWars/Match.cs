// The battle scene's own parts that the game modes drive: the HUD, the scoreboard kept from the
// server's messages, the battle result collected for the shared logic, the cars and pickups in
// the room, and the way back to the main menu.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using DraviBex.Localization;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using S;
using TestPlugins.DesertWars.Protobuff;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DesertWars
{
    public enum GameMode { TeamDeathmatch, GrabPoints, Tutorial, DebugScene }

    /// <summary>Start runs SafeStart, where a component subscribes to what it listens to.</summary>
    public abstract class InitableMonoBehaviour : MonoBehaviour
    {
        protected virtual void Start()
        {
            SafeStart();
        }

        protected virtual void SafeStart()
        {
        }
    }

    /// <summary>The match overlay: banner, status line, timer, countdown and both team scores.</summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class HUD : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _bigText;
        [SerializeField] private TextMeshProUGUI _statusText;
        [SerializeField] private TextMeshProUGUI _time;
        [SerializeField] private TextMeshProUGUI _countdownTick;
        [SerializeField] private TextMeshProUGUI _alphaPoints;
        [SerializeField] private TextMeshProUGUI _betaPoints;
        [SerializeField] private TextMeshProUGUI _skirmishPlayers;
        [SerializeField] private GameObject _health;
        public GameObject _barrelCounter;

        public bool Respawning;

        private Coroutine _warmingTimer;

        public bool HealthVisible
        {
            get { return _health.activeSelf; }
            set { _health.SetActive(value); }
        }

        public void SetBigText(string text, float duration)
        {
            _bigText.text = text;
        }

        public void SetStatusText(string text)
        {
            _statusText.text = text;
        }

        public void SetTime(int seconds)
        {
            _time.text = string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
        }

        /// <summary>The countdown is drawn in the own team's color or the enemy's.</summary>
        public void SetCountdownTick(string text, bool ownTeam = true)
        {
            _countdownTick.text = text;
            _countdownTick.color = ownTeam ? Color.green : Color.red;
        }

        public void SetPoints(Team team, int points)
        {
            (team == Team.Alpha ? _alphaPoints : _betaPoints).text = points.ToString();
        }

        public void SetSkirmishPlayers(int players, int maxPlayers)
        {
            _skirmishPlayers.text = players + "/" + maxPlayers;
        }

        public void ClearHud()
        {
            _statusText.text = string.Empty;
            _skirmishPlayers.text = string.Empty;
            _barrelCounter.SetActive(false);
        }

        /// <summary>Counts the timer down from seconds to zero, one step a second.</summary>
        public void StartWarmingTimer(int seconds, bool beforeStart)
        {
            _warmingTimer = StartCoroutine(WarmingTimer(seconds));
        }

        public void StopWarmingTimer(bool clear)
        {
            if (_warmingTimer != null)
                StopCoroutine(_warmingTimer);
            if (clear)
                SetTime(0);
        }

        private IEnumerator WarmingTimer(int seconds)
        {
            for (var left = seconds; left >= 0; left--)
            {
                SetTime(left);
                yield return new WaitForSeconds(1f);
            }
        }
    }

    public class MatchStatisticScreen : MonoBehaviour
    {
    }

    [RequireComponent(typeof(Animator))]
    public class VictoryScreen : MonoBehaviour
    {
    }

    [RequireComponent(typeof(Animator))]
    public class DefeatScreen : MonoBehaviour
    {
    }

    /// <summary>Keeps the last scoreboard the match server sent and tells who listens.</summary>
    public class ScoreboardStateHolder
    {
        public event Action OnUpdateState = () => { };

        public ScoreboardState State { get; private set; } = new ScoreboardState();

        public ScoreboardStateHolder()
        {
            ContainerHolder.Container.Resolve<PhotonServerInterface>().OnServerMessage += message =>
            {
                if (message.ScoreboardState == null)
                    return;
                State = message.ScoreboardState;
                OnUpdateState();
            };
        }

        public int PlayersCount => State.Players.Count;

        private PlayerScore Line(int playerId)
        {
            return State.Players.FirstOrDefault(p => p.PlayerId == playerId) ?? new PlayerScore { PlayerId = playerId };
        }

        public int GetScore(int playerId) => Line(playerId).Score;
        public int GetFrags(int playerId) => Line(playerId).Frags;
        public int GetDeaths(int playerId) => Line(playerId).Deaths;
        public int GetTeamScore(Team team) => team == Team.Alpha ? State.AlphaScore : State.BetaScore;

        /// <summary>True when no one in the room has more and the player has any.</summary>
        public bool IsMostFrags(int playerId) => IsMost(playerId, p => p.Frags);

        public bool IsMostPickups(int playerId) => IsMost(playerId, p => p.Pickups);

        private bool IsMost(int playerId, Func<PlayerScore, int> value)
        {
            var own = value(Line(playerId));
            return own > 0 && State.Players.All(p => value(p) <= own);
        }
    }

    /// <summary>Collects the local player's battle result that is registered at the match end.</summary>
    public class BattleResultsCollector
    {
        [Dependency] private ScoreboardStateHolder _scoreboard;

        public BattleResult BattleResult { get; private set; } = new BattleResult();

        public void OnNewBattleStarted()
        {
            BattleResult = new BattleResult();
        }

        public void SetMostKills(bool mostKills) { BattleResult.MostKills = mostKills; }

        public void SetMostPickups(bool mostPickups) { BattleResult.MostPickups = mostPickups; }

        /// <summary>The most valuable player has the best score in the room.</summary>
        public void CheckForMVP()
        {
            var score = _scoreboard.GetScore(PhotonNetwork.player.ID);
            BattleResult.MVP = score > 0 && _scoreboard.State.Players.All(p => p.Score <= score);
        }

        public void OnBattleEnd(bool victory)
        {
            var id = PhotonNetwork.player.ID;
            BattleResult.Victory = victory;
            BattleResult.Destroyed = _scoreboard.GetFrags(id);
            BattleResult.Deaths = _scoreboard.GetDeaths(id);
            BattleResult.GameMode = GameModePicker.GameMode.ToString();
        }
    }

    public class SpawnPoints : MonoBehaviour
    {
    }

    public class CubeSpawnPoint : MonoBehaviour
    {
    }

    public class Widget3dSpawner : MonoBehaviour
    {
    }

    public class TutorialGameMode : MonoBehaviour
    {
    }

    public class MusicController
    {
        public void PlayRandomBattleMusic()
        {
            MasterAudio.PlaySound("BattleMusic");
        }
    }

    /// <summary>A pickup in the room; picking one up frees its cube spawn point.</summary>
    public class PickupItem : MonoBehaviour
    {
        public static event Action<int> PickedUp = delegate { };
        public static readonly List<PickupItem> AllPickupItems = new List<PickupItem>();
        public static readonly List<PickupItem> DisabledPickupItems = new List<PickupItem>();

        public int SpawnPointId;

        public void Drop(Vector3 position, bool impulse, bool sceneObject, bool enable)
        {
            transform.position = position;
            gameObject.SetActive(enable);
            AllPickupItems.Add(this);
        }

        public void PickUp()
        {
            AllPickupItems.Remove(this);
            PickedUp(SpawnPointId);
        }
    }

    /// <summary>A car in the room; Player is the local player's car.</summary>
    public class CarScript : MonoBehaviour
    {
        public static readonly List<CarScript> PlayersList = new List<CarScript>();
        public static CarScript Player;
        public static Team PlayerTeam => Player.Team;

        /// <summary>Seconds the player waits on the respawn screen.</summary>
        public const float RespawnDuration = 7f;

        public Team Team;
        public bool IsBot;
        public CarState State;
        public float RespawnTimerStart;

        public void SpawnCar(CarState state, Team team, int spawnPoint, bool isBot)
        {
            State = state;
            Team = team;
            IsBot = isBot;
            if (!PlayersList.Contains(this))
                PlayersList.Add(this);
            if (!isBot && GetComponent<PhotonView>().ownerId == PhotonNetwork.player.ID)
                Player = this;
        }

        public void ResetBeforeMatch()
        {
            ResetRespawnTimer();
        }

        public void ResetRespawnTimer()
        {
            RespawnTimerStart = Time.time;
        }

        /// <summary>
        /// A hit has destroyed the car. The local player's one counts a death and waits on the
        /// respawn screen, where a crystal buys an earlier respawn, and then is back; the game
        /// mode hears of both.
        /// </summary>
        public void Die()
        {
            var damageable = GetComponent<Damageable>();
            damageable.isAlive = false;
            gameObject.SetActive(false);
            if (this != Player)
                return;
            SharedLogicCommand.GameStatisticsModule.AddDeath();
            var mode = GameModePicker.instance.GameModeObject;
            mode.OnPlayerDeath();
            var gui = ContainerHolder.Container.Resolve<Gui>();
            var localization = ContainerHolder.Container.Resolve<LocalizationData>();
            gui.Show<RespawnScreen>(GuiScreenType.FullScreen, false).Setup(localization.Get("Respawning"), localization.Get("Getready"), RespawnDuration, () =>
            {
                gui.Hide<RespawnScreen>(false);
                damageable.isAlive = true;
                gameObject.SetActive(true);
                mode.OnPlayerRespawn();
            }, false);
        }

        public void DestroyCar()
        {
            PlayersList.Remove(this);
            Destroy(gameObject);
        }
    }

    public class HonorPointsCalculator
    {
    }

    /// <summary>The names shown over the units in the room.</summary>
    public class NamesHolderRegistry
    {
        public readonly Dictionary<int, string> Names = new Dictionary<int, string>();

        public void RegisterUnit(int unitId, string name)
        {
            Names[unitId] = name;
        }
    }

    public static class UnitIdUtils
    {
        /// <summary>A unit is known by the view id of its network object.</summary>
        public static int GetUnitId(int viewId)
        {
            return viewId;
        }
    }

    /// <summary>A friend from the social network, shown with the avatar loaded for it.</summary>
    public class FacebookFriend : MonoBehaviour
    {
        public Texture Avatar;
    }

    /// <summary>The debug scene's join: it makes a room for the local player and reports started.</summary>
    public class ConnectAndJoinDebugScene : MonoBehaviour
    {
        public bool started;

        private void Start()
        {
            PhotonNetwork.room = new Room { MaxPlayers = 1 };
            PhotonNetwork.isMasterClient = true;
            started = true;
        }
    }

    public class Damageable : MonoBehaviour
    {
        public bool isAlive = true;
    }

    public class BotBrain : MonoBehaviour
    {
    }

    public class TargetSelector : MonoBehaviour
    {
    }

    public class VehiclePath : MonoBehaviour
    {
    }

    public class VehicleBotInput : MonoBehaviour
    {
    }

    public class CarRestoreScript : MonoBehaviour
    {
        public static float TotalDistancePlayer;
    }

    public static class BackButtonHandler
    {
        public static event Action OnExitToMenu = delegate { };
        public static event Action OnExitGame = delegate { };
    }

    /// <summary>
    /// The main menu's start-up: it shows the agreement popup until the player has accepted it.
    /// Leaving the battle scene for the main menu shows the battle's results there.
    /// </summary>
    public class MenuInitializer : MonoBehaviour
    {
        [Dependency] private Gui _gui;

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            ContainerHolder.Container.RegisterInstance(this);
        }

        private void Start()
        {
            if (PlayerPrefs.GetInt(AgreementPopup.agreed_key) != 1)
                _gui.Show<AgreementPopup>();
        }

        public void GotoMainMenu(bool showResults)
        {
            SceneManager.LoadScene("MainMenu");
            if (showResults)
                _gui.Show<ResultsScreen>(GuiScreenType.Dialog);
        }
    }
}

/// <summary>Counts this run's sessions and matches.</summary>
public class SessionStatistics
{
    public static int SessionNumber = 1;

    public int MatchesPlayed;
    public int MatchesWon;

    public void OnMatchFinished(bool victory)
    {
        MatchesPlayed++;
        if (victory)
            MatchesWon++;
    }
}
