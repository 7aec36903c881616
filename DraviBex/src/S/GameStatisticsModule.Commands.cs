/*
 * Argument records of the GameStatisticsModule commands. Only the travelled distance and the
 * sessions count carry a value, an int under key 1; the other four are empty.
 */
using MessagePack;

namespace S
{
	[MessagePackObject()]
	public class GameStatisticsModule_AddKill
	{
	}

	[MessagePackObject()]
	public class GameStatisticsModule_AddDeath
	{
	}

	[MessagePackObject()]
	public class GameStatisticsModule_AddTravelledDistance
	{
		[Key(1)]
		public int distance { get; set; }
	}

	[MessagePackObject()]
	public class GameStatisticsModule_AddPlayedGames
	{
	}

	[MessagePackObject()]
	public class GameStatisticsModule_AddNewSession
	{
	}

	[MessagePackObject()]
	public class GameStatisticsModule_SetSessionsCount
	{
		[Key(1)]
		public int count { get; set; }
	}
}
