/*
 * Tracks two free rewards, a crate and real currency, each with a once-per-day claim and an
 * ad-watch claim. Daily claims store when they become allowed again, computed as command time plus
 * PlayerIdentity.TimeUntilDayEnds. Ad claims store when they were last taken and are compared
 * against a fixed four-hour cooldown. Commands check the matching cooldown, grant through the
 * chest or money module and update state, while the public queries let callers test availability
 * or show remaining time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using MessagePack;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
    public class FreeStuffModule : SharedLogicModule<FreeStuffModuleState>
    {
        /// <summary>
        /// Daily and Weekly share values with Chest and Hard, so a switch cannot tell them apart.
        /// Only Chest and Hard are handled by the cooldown switches.
        /// </summary>
        public enum CooldownTypes
        {
            Chest,
            Daily = Chest,
            Hard,
            Weekly = Hard
        }

        private static readonly ILog Log = LogManager.GetLogger(typeof(FreeStuffModule));

        [UnityDI.Dependency]
        private DesertWarsChestModule _desertWarsChestModule;

        [UnityDI.Dependency]
        private List<BankCardsDef> _bankCardsDefs;

        [UnityDI.Dependency]
        private MoneyModule _moneyModule;

        [UnityDI.Dependency]
        private PlayerIdentity _playerIdentity;

        public ScheduledAction<CooldownTypes> OnAdsStuffClaimed;

        private readonly TimeSpan DailyChestCooldownDuration = TimeSpan.FromDays(1);
        private readonly TimeSpan DailyHardCooldownDuration = TimeSpan.FromDays(1);
        /// <summary>
        /// GetCooldown maps Chest and Hard to these four-hour ad cooldowns.
        /// </summary>
        private readonly TimeSpan AdsChestCooldownDuration = TimeSpan.FromHours(4);
        private readonly TimeSpan AdsHardCooldownDuration = TimeSpan.FromHours(4);

        public FreeStuffModule()
        {
            OnAdsStuffClaimed = new ScheduledAction<CooldownTypes>(ScheduledActionCaller);
        }

        /// <summary>
        /// Zero timestamps mean tick 0, far in the past, so all four rewards are claimable on a
        /// fresh state.
        /// </summary>
        public override void MakeDefaultState()
        {
            base.MakeDefaultState();
            State.AllowedDailyChestTimestamp = 0;
            State.AllowedDailyHardTimestamp = 0;
            State.LastAdsChestTimestamp = 0;
            State.LastAdsHardMoneyTimestamp = 0;
        }

        #region COMMANDS

        [SharedCommand]
        internal List<ChestsRewardDef> GiveDailyChestToPlayer(string chestTag)
        {
            // A positive difference means the allowed time is still ahead, and the refusal is
            // signalled by returning null. Reaching the allowed time exactly counts as allowed.
            if (State.AllowedDailyChestTimestamp - CommandTimestamp.Ticks > 0)
            {
                return null;
            }

            // The next claim opens TimeUntilDayEnds after this command, and that value is added
            // directly to ticks.
            State.AllowedDailyChestTimestamp = CommandTimestamp.Ticks + _playerIdentity.TimeUntilDayEnds;
            return _desertWarsChestModule.GiveChestByTag(chestTag);
        }

        [SharedCommand]
        internal List<ChestsRewardDef> GiveAdsChestToPlayer(string chestTag)
        {
            if (IsOnAdsCooldown(CooldownTypes.Chest, CommandTimestamp))
            {
                return null;
            }

            // The claim time is recorded and OnAdsStuffClaimed is scheduled with Chest before the
            // chest is granted.
            State.LastAdsChestTimestamp = CommandTimestamp.Ticks;
            OnAdsStuffClaimed.Schedule(CooldownTypes.Chest);
            return _desertWarsChestModule.GiveChestByTag(chestTag);
        }

        [SharedCommand]
        internal void GiveDailyHardToPlayer(string id)
        {
            if (State.AllowedDailyHardTimestamp - CommandTimestamp.Ticks > 0)
            {
                return;
            }

            // Grants the Amount of the bank card def with this id. An unknown id throws before the
            // timestamp is written, so the daily claim stays open.
            _moneyModule.AddReal(GetBankCardsDefByID(id).Amount);
            State.AllowedDailyHardTimestamp = CommandTimestamp.Ticks + _playerIdentity.TimeUntilDayEnds;
        }

        [SharedCommand]
        internal void GiveAdsHardToPlayer(string id)
        {
            if (IsOnAdsCooldown(CooldownTypes.Hard, CommandTimestamp))
            {
                return;
            }

            // As in the daily variant, an unknown id throws before the claim time is recorded or
            // the event is scheduled.
            _moneyModule.AddReal(GetBankCardsDefByID(id).Amount);
            State.LastAdsHardMoneyTimestamp = CommandTimestamp.Ticks;
            OnAdsStuffClaimed.Schedule(CooldownTypes.Hard);
        }

        #endregion

        /// <summary>
        /// The reward is on cooldown while less than one full cooldown has passed since the last ad
        /// claim. Three hours into a four-hour cooldown gives 0.75, which is true; at four hours
        /// the ratio reaches 1.0 and the claim is open again.
        /// </summary>
        public bool IsOnAdsCooldown(CooldownTypes type, DateTime currentTime)
        {
            return NormalizedCooldown(type, currentTime) < 1.0f;
        }

        /// <summary>
        /// Compares the stored allowed time with now, and reaching it exactly ends the cooldown.
        /// Any type other than Chest reads the hard-money timestamp.
        /// </summary>
        public bool IsOnDailyCooldown(CooldownTypes type, DateTime now)
        {
            var freestuffTime = new DateTime(type == CooldownTypes.Chest ? State.AllowedDailyChestTimestamp : State.AllowedDailyHardTimestamp);
            return (freestuffTime - now).TotalSeconds > 0;
        }

        /// <summary>
        /// True when any of the four claims is open. HasFreeCrate and HasFreeMoney apply the same
        /// test to a single reward type each.
        /// </summary>
        public bool HasAnyFreeStuff(DateTime now)
        {
            return !IsOnDailyCooldown(CooldownTypes.Chest, now) ||
                !IsOnDailyCooldown(CooldownTypes.Hard, now) ||
                !IsOnAdsCooldown(CooldownTypes.Chest, now) ||
                !IsOnAdsCooldown(CooldownTypes.Hard, now);
        }

        public bool HasFreeCrate(DateTime now)
        {
            return !IsOnDailyCooldown(CooldownTypes.Chest, now) ||
                !IsOnAdsCooldown(CooldownTypes.Chest, now);
        }

        public bool HasFreeMoney(DateTime now)
        {
            return !IsOnDailyCooldown(CooldownTypes.Hard, now) ||
                !IsOnAdsCooldown(CooldownTypes.Hard, now);
        }

        /// <summary>
        /// Counts only toward the last ad claim plus the ad cooldown and ignores the daily
        /// timestamp. The result turns negative once the cooldown has passed; with a last claim at
        /// 10:00 and now 12:30, it is 1.5 hours.
        /// </summary>
        public TimeSpan RemainingToOpenTime(CooldownTypes type, DateTime currentTime)
        {
            var remaining = new DateTime(GetLastTimeStamp(type) + GetCooldownInTicks(type)) - currentTime;
            return remaining;
        }

        /// <summary>
        /// An unknown id throws instead of returning null, which stops the calling command before
        /// it changes state.
        /// </summary>
        private BankCardsDef GetBankCardsDefByID(string id)
        {
            var bankCardsDef = _bankCardsDefs.FirstOrDefault(c => c.Id == id);

            if (bankCardsDef == null)
            {
                throw new Exception(string.Format("Item def with id '{0}' not found", id));
            }

            return bankCardsDef;
        }

        private float NormalizedCooldown(CooldownTypes type, DateTime currentTime)
        {
            // Elapsed seconds divided by cooldown seconds. The ratio is 0 right after a claim, 1
            // when the cooldown ends, and larger after that.
            return (float) GetTimeSinceStartCooldown(type, currentTime).TotalSeconds / GetCooldownInSeconds(type);
        }

        private TimeSpan GetTimeSinceStartCooldown(CooldownTypes type, DateTime currentTime)
        {
            var lastTimeStamp = new DateTime(GetLastTimeStamp(type));
            return currentTime - lastTimeStamp;
        }

        private TimeSpan GetCooldown(CooldownTypes type)
        {
            switch (type)
            {
                case CooldownTypes.Chest:
                    return AdsChestCooldownDuration;
                case CooldownTypes.Hard:
                    return AdsHardCooldownDuration;
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }

        public long GetCooldownInTicks(CooldownTypes type)
        {
            return GetCooldown(type).Ticks;
        }

        public float GetCooldownInSeconds(CooldownTypes type)
        {
            return (float) GetCooldown(type).TotalSeconds;
        }

        /// <summary>
        /// Returns only the ad claim start times. IsOnDailyCooldown reads the daily fields
        /// directly.
        /// </summary>
        private long GetLastTimeStamp(CooldownTypes type)
        {
            switch (type)
            {
                case CooldownTypes.Chest:
                    return State.LastAdsChestTimestamp;
                case CooldownTypes.Hard:
                    return State.LastAdsHardMoneyTimestamp;
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }
    }

    /// <summary>
    /// The Key indices fix the MessagePack layout. The daily fields hold the next allowed tick, and
    /// the ads fields hold the tick of the last claim.
    /// </summary>
    [MessagePackObject]
    public class FreeStuffModuleState
    {
        [Key(0)] public long AllowedDailyChestTimestamp;
        [Key(1)] public long AllowedDailyHardTimestamp;
        [Key(2)] public long LastAdsChestTimestamp;
        [Key(3)] public long LastAdsHardMoneyTimestamp;
    }
}
