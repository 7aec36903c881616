using System.Reflection;
using DesertWars;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using TestPlugins.DesertWars.Protobuff;
using UnityDI;
using UnityEngine;
using Xunit;

public class MatchTests
{
    [Fact]
    public void Match_RunsFromInitPlayerThroughFinishMatchIntoTheResultsScreen()
    {
        ContainerHolder.Container = new Container();
        new LevelInitializer().Init();
        typeof(SharedLogicCommand).GetField("_commandProcessor", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        var gui = Scene.Load();
        var server = ContainerHolder.Container.Resolve<PhotonServerInterface>();
        PhotonNetwork.room = new Room { MaxPlayers = 4 };
        PhotonNetwork.room.CustomProperties["Guid"] = "m1";
        PhotonNetwork.player.Team = Team.Alpha;
        GameModePicker.GameMode = GameMode.GrabPoints;
        var mode = new GameObject("Mode").AddComponent<GrabPointsGameMode>();
        typeof(GameModeBase).GetField("_cubeSpawnPoints", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mode, new CubeSpawnPoint[0]);
        Messages.Send(mode, "Awake");
        Messages.Send(mode, "Start");

        server.Receive(new DesertWarsServerMessage { InitPlayer = new InitPlayer() });
        server.Receive(new DesertWarsServerMessage { Skirmish = new Skirmish { WarmupDuration = 30 } });
        server.Receive(new DesertWarsServerMessage { PrepareToStart = new PrepareToStart() });
        server.Receive(new DesertWarsServerMessage { StartMatch = new StartMatch() });
        var score = new ScoreboardState { AlphaScore = 5 };
        score.Players.Add(new PlayerScore { PlayerId = 1, Team = Team.Alpha, Frags = 2, Score = 5, Pickups = 5 });
        server.Receive(new DesertWarsServerMessage { ScoreboardState = score });
        server.Receive(new DesertWarsServerMessage { FinishMatch = new FinishMatch { Winner = Team.Alpha } });
        for (var i = 0; i < 20; i++)
            Time.Advance(0.5f);

        Assert.True(gui.Get<ResultsScreen>().gameObject.activeSelf);
        var results = ContainerHolder.Container.Resolve<BattleResultsModule>().Results;
        Assert.True(results.Victory);
        Assert.Equal(2, results.Destroyed);
        Assert.True(results.MostPickups);
    }
}
