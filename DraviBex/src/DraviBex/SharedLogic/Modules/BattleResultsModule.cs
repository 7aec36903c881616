/*
 * Turns a reported battle result into rewards and progress. RegisterResult stores the result in
 * state, and GiveRewards then reads it back to pay coins, add chests and stars, update win and
 * loss counts and advance quests. After that, the leaderboard is updated and the outcome is
 * appended to a ten-entry history. Premium extras need both the caller's isPremium flag and
 * PremiumModule.SubscriptionCheck. Revenue comes from the BattleRevenues row that matches the
 * player's level.
 */
using S;
using System.Collections.Generic;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;
using System.Linq;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
	public class BattleResultsModule : SharedLogicModule<BattleResultsModuleState>
	{
		/// <summary>
		/// GetBattleRewardDef scans this list by PlayerLevel and indexes its last row, so it must
		/// hold at least one row.
		/// </summary>
		[GooglePageRef("BattleRevenues")]
		[Dependency] private List<BattleRevenueDef> _battleRevenueDefs;
		
		[Dependency]
		private MoneyModule _moneyModule;
		
		[Dependency]
		private ExperienceModule _experienceModule;
		
		[Dependency]
		private PremiumModule _premiumModule;
		
		[Dependency]
		private ChestSlotsModule _chestSlotsModule;
		
		[Dependency]
		private KingChestModule _kingChestModule;
		
		[Dependency]
		private DesertWarsQuestsModule _questModule;
		
		[Dependency]
		private TutorialModule _tutorialModule;
		
		[Dependency]
		private DesertWarsChestModule _chestModule;
		
		[Dependency]
		private DesertWarsLeaderboardModule _desertWarsLeaderboardModule;

		[Dependency]
		private GameStatisticsModule _gameStatisticsModule;
		
		[Dependency]
		private CarsModule _carsModule;
		
		/// <summary>
		/// Cast to int where it is used, so the in-game multiplier is exactly 2.
		/// </summary>
		private const float PremiumAccountCoeff = 2f;

		public const string ChestTag = "chest_premium";

		/// <summary>
		/// Hands out a MessagePack copy, so a caller's edits do not reach module state.
		/// </summary>
		public BattleResult Results => CloneMessagePackObject(State.BattleResult);

		public int PremiumChestStars => State.PremiumChestStars;

		/// <summary>
		/// Always divides by 10, not by the number of entries held: 3 wins in 4 matches gives 0.3.
		/// </summary>
		public float RecentWinRate => State.LastTenMatchesResults.Count(r => r) / 10f;

		[SharedCommand]
		internal void RegisterResult(BattleResult battleResult, bool isPremium)
		{
			// Must be stored before GiveRewards, which reads the result back from State and writes
			// FirstVictory into this same object.
			State.BattleResult = battleResult;

			GiveRewards(isPremium);
			
			_desertWarsLeaderboardModule.ProcessResults(battleResult.Victory, battleResult.Destroyed);
			
			State.LastTenMatchesResults.Add(battleResult.Victory);
			// Keeps only the ten most recent outcomes by dropping the oldest once an eleventh is
			// added.
			if (State.LastTenMatchesResults.Count > 10) {
				State.LastTenMatchesResults.RemoveAt(0);
			}
		}

		private void GiveRewards(bool isPremium)
		{
			BattleResult battleResult = State.BattleResult;

			// The caller's flag counts only if the subscription check also passes.
			isPremium = _premiumModule.SubscriptionCheck() && isPremium;
			
			// The reward branch is also taken on a loss while _experienceModule.MatchesWon is 0.
			if (battleResult.Victory || _experienceModule.MatchesWon == 0)
			{
				var lastTimestamp = new System.DateTime(State.FirstBattlesBonusTimestamp);
				var dt = CommandTimestamp - lastTimestamp;
				// A gap of more than 12 hours opens a new window and flags this result. Otherwise
				// the counter is pre-incremented, and the flag holds while it stays below 3.
				// Trace: results at the window start and at +1h, +2h and +3h give counters 0, 1,
				// 2, 3 and flags true, true, true, false.
				if (dt > System.TimeSpan.FromHours(12))
				{
					State.FirstBattlesBonusCounter = 0;
					State.FirstBattlesBonusTimestamp = CommandTimestamp.Ticks;
					battleResult.FirstVictory = true;
				}
				else
				{
					battleResult.FirstVictory = ++State.FirstBattlesBonusCounter < 3;
				}

				State.GotChest = _chestSlotsModule.AddChest();

 				_kingChestModule.AddStar();
 				
				_experienceModule.IncrementVictories();

				_tutorialModule.SetFirstBattleFinished();
				
				_gameStatisticsModule.ContinueWinStreak();
				
				// The premium account's share comes from GivePremiumAccountBonus below.
				int ingame = GetBattleRevenueIngame(false);
				_moneyModule.AddIngame(ingame);
				
				// Example: with VictoryIngame 50 and VictoryReal 2, a premium win pays 100 in-game
				// and 2 real; a non-premium win pays 50.
				if (isPremium) GivePremiumAccountBonus(isPremium);
			}
			else
			{
				_experienceModule.IncrementLosses();
				
				_gameStatisticsModule.ResetWinStreak();
			}

			// Runs for every victory, premium or not; the count stops at 3 until
			// TryOpenPremiumChest resets it to 0.
			if(State.BattleResult.Victory && State.PremiumChestStars<3)
				State.PremiumChestStars++;
			
			// These three checks run on wins and losses alike, so a win with most kills, most
			// pickups and MVP adds four king chest stars in all.
			if (battleResult.MostKills)
			{
				_kingChestModule.AddStar();
				
				_questModule.IncrementQuestByType("BattleMostKills", 1);
			}
			
			if (battleResult.MostPickups)
				_kingChestModule.AddStar();
			
			if (battleResult.MVP)
			{
				_kingChestModule.AddStar();
				
				_questModule.IncrementQuestByType("BattleMVP", 1);
			}

			_questModule.IncrementQuestByType("BattleKills", battleResult.Destroyed);
			
			// The four car-kill quests get the active car's name as their extra parameter, and the
			// gun quests below get the main weapon's Id.
			_questModule.IncrementQuestWithAdditionalParam("kills_on_some_car_quest_1", _carsModule.GetActiveCarName(), battleResult.Destroyed);
			_questModule.IncrementQuestWithAdditionalParam("kills_on_some_car_quest_2", _carsModule.GetActiveCarName(), battleResult.Destroyed);
			_questModule.IncrementQuestWithAdditionalParam("kills_on_some_car_quest_3", _carsModule.GetActiveCarName(), battleResult.Destroyed);
			_questModule.IncrementQuestWithAdditionalParam("kills_on_some_car_quest_4", _carsModule.GetActiveCarName(), battleResult.Destroyed);

			_questModule.IncrementQuestWithAdditionalParam("kills_by_some_gun_quest_1", _carsModule.CurrentMainWeapon.Id, battleResult.Destroyed);
			_questModule.IncrementQuestWithAdditionalParam("kills_by_some_gun_quest_2", _carsModule.CurrentMainWeapon.Id, battleResult.Destroyed);
			_questModule.IncrementQuestWithAdditionalParam("kills_by_some_gun_quest_3", _carsModule.CurrentMainWeapon.Id, battleResult.Destroyed);
			_questModule.IncrementQuestWithAdditionalParam("kills_by_some_gun_quest_4", _carsModule.CurrentMainWeapon.Id, battleResult.Destroyed);

			_questModule.IncrementQuestByType("BattleCollectCubes", battleResult.Collected);

			// A GameMode other than these two strings, null included, matches no case and adds no
			// mode quests.
			switch(battleResult.GameMode)
			{
				case "TeamDeathmatch":
					_questModule.IncrementQuestByType("KillUnderBonus", battleResult.KillUnderBonus);
					_questModule.IncrementQuestByType("BattleCollectBonus", battleResult.Collected);
					if(battleResult.Victory && battleResult.EnemyTeamKills == 0)
						_questModule.IncrementQuestByType("BattleTdmFlawlessVictory", 1);
					break;
				case "GrabPoints":
					_questModule.IncrementQuestByType("BattleBoxesSmashed", battleResult.BoxesSmashed);
					break;
			}
			
			if (battleResult.Victory)
			{
				_questModule.IncrementQuestByType("BattleVictory", 1);
				
				if (battleResult.Deaths == 0)
					_questModule.IncrementQuestByType("BattleVictoryNoDeath", 1);
				
				_questModule.IncrementQuestByType("BattleWinStreak", 1);
			}
			else
			{
				// Any loss zeroes the streak quest that each victory advances by one.
				_questModule.ResetQuestByType("BattleWinStreak");
			}
		}

		/// <summary>
		/// GiveRewards also calls this directly. It pays nothing unless both the flag and
		/// SubscriptionCheck are true.
		/// </summary>
		[SharedCommand]
		internal void GivePremiumAccountBonus(bool isPremium)
		{
			if (isPremium && _premiumModule.SubscriptionCheck())
			{
				// Passes false, so PremiumAccountCoeff is not applied and the bonus equals the
				// base in-game revenue.
				int battleRevenueIngame = GetBattleRevenueIngame(false);
				_moneyModule.AddIngame(battleRevenueIngame);

				int battleRevenueReal = GetBattleRevenueReal();
				_moneyModule.AddReal(battleRevenueReal);
			}
		}

		[SharedCommand]
		internal List<ChestsRewardDef> TryOpenPremiumChest(bool isPremium)
		{
			// Needs three stars and spends all of them; otherwise it returns null, so callers must
			// check for null.
			if (isPremium && _premiumModule.SubscriptionCheck() && State.PremiumChestStars >= 3)
			{
				State.PremiumChestStars = 0;
				return _chestModule.GiveChestByTag(ChestTag);
			}

			return null;
		}

		private BattleRevenueDef GetBattleRewardDef()
		{
			int playerLevel = _experienceModule.Level;
			// Falls back to the last row when no level matches, and the first match wins when
			// levels repeat. For example, rows for levels 1 to 10 in order give the level 10 row
			// to a level 15 player. An empty list makes this index -1, which throws.
			BattleRevenueDef battleRevenueDef = _battleRevenueDefs[_battleRevenueDefs.Count-1];
			for (int i = 0; i < _battleRevenueDefs.Count; i++)
			{
				BattleRevenueDef def = _battleRevenueDefs[i];
				if (def.PlayerLevel == playerLevel)
				{
					battleRevenueDef = def;
					break;
				}
			}

			return battleRevenueDef;
		}

		public int GetBattleRevenueIngame(bool isPremium)
		{
			int battleRevenueIngame = GetBattleRewardDef().VictoryIngame;
			if (isPremium)
				battleRevenueIngame *= (int)PremiumAccountCoeff;

			return battleRevenueIngame;
		}

		public int GetBattleRevenueReal()
		{
			return GetBattleRewardDef().VictoryReal;
		}

		[SharedCommand]
		internal void CleanResult()
		{
			// Clears only the result; the match history, stars and bonus window remain.
			State.BattleResult = null;
		}

		public bool GotChest()
		{
			return State.GotChest;
		}
	}
}
