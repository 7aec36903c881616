/*
 * MessagePack state for BattleResultsModule: the last result, the first-battles bonus window,
 * premium chest stars, recent win flags, honor, league and the last chest flag.
 */
using MessagePack;
using DraviBex.SharedLogicBase;
using System.Collections.Generic;

namespace DraviBex.SharedLogic.Modules
{
	[MessagePackObject()]
	public class BattleResultsModuleState
	{
		[Key(0)]
		public S.BattleResult BattleResult;
		
		[Key(1)]
		public long FirstBattlesBonusTimestamp;
		
		[Key(2)]
		public int FirstBattlesBonusCounter;
		
		[Key(3)]
		public int PremiumChestStars;

		[Key(4)]
		public List<bool> LastTenMatchesResults = new List<bool>();
		
		[Key(5)]
		public int HonorPoints;

		[Key(6)]
		public int League;
		
		[Key(7)]
		public bool GotChest;
	}
}
