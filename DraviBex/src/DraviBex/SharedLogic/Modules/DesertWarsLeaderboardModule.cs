/*
 * Extends the league leaderboard so that revenue rewards also credit both currencies from a
 * RevenueDef. Match results turn kills and a victory into honor points, scaled by the current
 * league's coefficient.
 */
using System.Collections.Generic;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class DesertWarsLeaderboardModule : LeaderboardLeagueModule
    {
        [GooglePageRef("Revenues")] [UnityDI.Dependency] private List<RevenueDef> _revenueDefs;

        [UnityDI.Dependency] private Dictionary<string, RevenueDef> _revenueDefsDict;

        [UnityDI.Dependency] private MoneyModule _moneyModule;

        protected override void GiveReward(string revenueId)
        {
            base.GiveReward(revenueId);
            // The dictionary indexer throws if revenueId has no def. The base reward has already
            // been given by then.
            var def = _revenueDefsDict[revenueId];
            _moneyModule.AddIngame(def.Ingame);
            _moneyModule.AddReal(def.Real);
        }

        /// <summary>
        /// Kills are capped at 10 and a win adds 5, then the sum is scaled and rounded. For
        /// example, 12 kills with a win at coefficient 1.2 gives (10 + 5) * 1.2 = 18 more points.
        /// </summary>
        internal void ProcessResults(bool victory, int kills)
        {
            int bonusWinPoints = victory ? 5 : 0;
            
            float addPoints = LordaraMathf.Min(kills, 10) + bonusWinPoints;

            addPoints *= League.Coeff;
            
            SetHonorPoints(HonorPoints + LordaraMathf.RoundToInt(addPoints));
        }

        [SharedCommand]
        internal void DebugSetHonorPoints(int points)
        {
            if (!SharedLogicSettings.IsDebug) return;

            SetHonorPoints(points);
        }
    }
}
