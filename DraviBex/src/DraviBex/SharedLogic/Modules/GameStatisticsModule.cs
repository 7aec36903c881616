/*
 * Counts per-player statistics: kills, deaths, distance, games played, sessions and win streaks.
 * The counters change through the command methods, while the win streak changes through public
 * methods that carry no command attribute.
 */
using MessagePack;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	public class GameStatisticsModule : SharedLogicModule<GameStatisticsModuleState>
	{
		public int Kills => State.Kills;

		public int Deaths => State.Deaths;

		public int TravelledDistance => State.TravelledDistance;

		public int PlayedGames => State.PlayedGames;

		public void ContinueWinStreak()
		{
			State.WinStreak++;
			// BestWinStreak keeps the longest run reached, so ResetWinStreak clears only the
			// current run; e.g. runs of 4 then 2 leave the best at 4.
			if (State.WinStreak > State.BestWinStreak)
				State.BestWinStreak = State.WinStreak;
		}

		public void ResetWinStreak()
		{
			State.WinStreak = 0;
		}

		[SharedCommand]
		internal void AddKill()
		{
			State.Kills++;
		}

		[SharedCommand]
		internal void AddDeath()
		{
			State.Deaths++;
		}

		[SharedCommand]
		internal void AddTravelledDistance(int distance)
		{
			State.TravelledDistance += distance;
		}

		[SharedCommand]
		internal void AddPlayedGames()
		{
			State.PlayedGames++;
		}

		[SharedCommand]
		internal void AddNewSession()
		{
			State.Sessions++;
		}

		[SharedCommand]
		internal void SetSessionsCount(int count)
		{
			// Overwrites the session count, unlike AddNewSession, which adds one.
			State.Sessions = count;
		}
	}

	[MessagePackObject]
	public class GameStatisticsModuleState
	{
		[Key(0)] public int Kills;
		[Key(1)] public int Deaths;
		[Key(2)] public int TravelledDistance;
		[Key(3)] public int PlayedGames;
		[Key(4)] public int Sessions;
		[Key(5)] public int WinStreak;
		[Key(6)] public int BestWinStreak;
	}
}
