/*
 * Places the player in the league with the highest entry threshold that their honor points reach.
 * The league's reward is paid the first time the player climbs above their best league so far, and
 * subclasses supply that reward by overriding GiveReward.
 */
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>Honor points place the player in a league; reaching a higher league gives its reward.</summary>
	public abstract class LeaderboardLeagueModule : SharedLogicModule<LeaderboardLeagueModuleState>
	{
		[GooglePageRef("LeaderboardLeagues")] [UnityDI.Dependency]
		private List<LeaderboardLeague> _leagues;

		public int HonorPoints => State.HonorPoints;

		/// <summary>
		/// E.g. thresholds 0, 100, 300 and 150 points give the 100 league; below every threshold
		/// the first row is used.
		/// </summary>
		public LeaderboardLeague League => _leagues.Where(l => l.MinPoints <= State.HonorPoints).OrderBy(l => l.MinPoints).LastOrDefault() ?? _leagues.First();

		protected void SetHonorPoints(int points)
		{
			State.HonorPoints = points;
			var league = League;
			int index = _leagues.IndexOf(league);
			// The best index starts at 0, so the first row never pays, and climbing back to a
			// league already reached pays nothing. The test compares list positions, so it means
			// "higher league" only when the rows are ordered by MinPoints.
			if (index > State.BestLeagueIndex)
			{
				State.BestLeagueIndex = index;
				if (!string.IsNullOrEmpty(league.RevenueId))
					GiveReward(league.RevenueId);
			}
		}

		protected virtual void GiveReward(string revenueId)
		{
		}
	}

	[MessagePackObject]
	public class LeaderboardLeagueModuleState
	{
		[Key(0)] public int HonorPoints;
		[Key(1)] public int BestLeagueIndex;
	}
}
