/*
 * Computes a matchmaking rating: logs all inputs, then returns the original rating raised by one
 * for players above level 2. The other inputs are only logged.
 */
using UnityEngine;

namespace DesertWars
{
	public class EloRatingOffset
	{
		public static int CalculateElo(int originalElo, int playerLevel, int bikeLevel, string league, int playerMoney, int playedTime, int winSequence, int looseSequence, string track, int daysFromLastRun, string[] customizationIds)
		{
			Debug.Log(string.Format("Modified elo params: original elo: {0} playerLevel: {1} bikeLevel: {2}league: {3} playerMoney: {4} playedTime: {5} winSequence: {6} looseSequence: {7} track: {8} daysFromLastRun: {9} customization: {10}", new object[]
			{
				originalElo,
				playerLevel,
				bikeLevel,
				league,
				playerMoney,
				playedTime,
				winSequence,
				looseSequence,
				track,
				daysFromLastRun,
				string.Join(",", customizationIds)
			}));
			int elo = originalElo;
			// Example: rating 1500 at level 3 gives 1501, and at level 2 it stays 1500.
			if (playerLevel > 2)
			{
				elo++;
			}
			Debug.Log("Modified elo: " + elo);
			return elo;
		}
	}
}
