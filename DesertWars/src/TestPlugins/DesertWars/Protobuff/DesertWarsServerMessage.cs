// The match server's messages to the client. A message sets one of its fields, and the game mode
// routes it to the handler of that field.
namespace TestPlugins.DesertWars.Protobuff
{
    /// <summary>
    /// TEAM_1 and TEAM_2 are other names for Alpha and Beta with the same values. Numbering starts
    /// at 1, so a Team field left unset holds 0, which names no team.
    /// </summary>
    public enum Team { Alpha = 1, Beta = 2, TEAM_1 = Alpha, TEAM_2 = Beta }

    /// <summary>
    /// Barrel is 0, so a SpawnPickable whose Type is never set reads as Barrel.
    /// </summary>
    public enum PickableType { Barrel = 0, Random = 1, Health = 2, Damage = 3, Barrier = 4 }

    public class DesertWarsServerMessage
    {
        public InitPlayer InitPlayer;
        public SpawnPlayer SpawnPlayer;
        public Skirmish Skirmish;
        public PrepareToStart PrepareToStart;
        public StartMatch StartMatch;
        public CountdownStart CountdownStart;
        public CountdownCancel CountdownCancel;
        public CountdownTick CountdownTick;
        public SuddenDeath SuddenDeath;
        public FinishMatch FinishMatch;
        public ShowStats ShowStats;
        public Cleanup Cleanup;
        public SpawnPickable SpawnPickable;
        public ScoreboardState ScoreboardState;
        public BeforeStartCountodountStarted BeforeStartCountodountStarted;
        public TeamDeathmatchInitialize TeamDeathmatchInitialize;
    }

    public class InitPlayer { }
    public class SpawnPlayer { }
    public class Skirmish { public int WarmupDuration; }
    public class PrepareToStart { }
    public class StartMatch { }
    public class CountdownStart { public Team Team; }
    public class CountdownCancel { }
    /// <summary>
    /// Carries the countdown's Time together with the Team it belongs to.
    /// </summary>
    public class CountdownTick { public int Time; public Team Team; }
    public class SuddenDeath { }
    /// <summary>
    /// Winner holds 0, which names no team, when it is left unset.
    /// </summary>
    public class FinishMatch { public Team Winner; }
    public class ShowStats { }
    public class Cleanup { }
    /// <summary>
    /// Only the kind of pickable is carried here; the message has no position or id.
    /// </summary>
    public class SpawnPickable { public PickableType Type; }
    public class BeforeStartCountodountStarted { public int BeforeStartDelay; }
    public class TeamDeathmatchInitialize { }

    /// <summary>Team scores and one line per player in the room.</summary>
    public class ScoreboardState
    {
        public int AlphaScore;
        public int BetaScore;
        /// <summary>
        /// Starts as an empty list, so a scoreboard without players reads as empty rather than
        /// null.
        /// </summary>
        public System.Collections.Generic.List<PlayerScore> Players = new System.Collections.Generic.List<PlayerScore>();
    }

    public class PlayerScore
    {
        public int PlayerId;
        public Team Team;
        public int Score;
        public int Frags;
        public int Deaths;
        public int Pickups;
    }
}
