/*
 * Shows one chest offer in the premium shop and handles buying it or claiming it free. A paid
 * chest shows its hard-currency cost. After a confirmation dialog it asks the shared-logic chest
 * module for rewards and passes them to the chest animator. A free chest (the inspector flag
 * _isFree) tries the daily claim first and falls back to a rewarded ad. Its Price label moves
 * between FREE, a watch-ad prompt and a live countdown, driven by coroutines that run on the
 * injected update provider. Both countdown coroutines share _timeLeft and _stringBuilder.
 */
using DarkTonic.MasterAudio;
using DraviBex.Localization;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using DraviBex.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace DesertWars
{
    public class LootboxShopItem : PremiumShopItemBase
    {
        [Dependency]
        protected LocalizationData _loc;
        [Dependency]
        private ChestSlotsModule _chestSlotsModule;
        [Dependency]
        private Gui _gui;
        [Dependency]
        private MoneyModule _moneyModule;
        [Dependency]
        private AdsManager _ads;
        [Dependency]
        private PlayerIdentity _playerIdentity;
        [Dependency]
        private FreeStuffModule _freeStuffModule;
        [Dependency]
        private SharedTime _sharedTime;
        [Dependency]
        private UpdateProvider _updateProvider;
        [Dependency]
        private ChestAnimator _chestAnimator;
        [Dependency]
        private DialogUtils _dialogUtils;

        [SerializeField]
        protected TextMeshProUGUI Description;
        [SerializeField]
        protected bool _isFree = false;

        /// <summary>
        /// Remaining time of whichever countdown last wrote it; Awake and both coroutines overwrite
        /// it.
        /// </summary>
        private TimeSpan _timeLeft;
        private ChestDef _def;
        private StringBuilder _stringBuilder = new StringBuilder();
        /// <summary>
        /// One cached one-second wait, reused by every tick of the ad countdown so no new wait
        /// object is made per tick.
        /// </summary>
        private WaitForSeconds _timerUpdateStep = new WaitForSeconds(1);
        /// <summary>
        /// The countdowns this item runs on the update provider: each new one takes the place of
        /// the one before, and both stop there when the item is destroyed.
        /// </summary>
        private Coroutine _dailyCountdown;
        private Coroutine _adsCountdown;

        /// <summary>
        /// Rich-text countdown templates: in the hours form {0}, {1}, {2} are hours, minutes and
        /// seconds; in the short form {0}, {1} are minutes and seconds.
        /// </summary>
        private string timeFormatNoTextHours = "<color=#009EC8FF>{0}</color><size=90%>h <color=#009EC8FF>{1}</color><size=90%>m</size> <color=#009EC8FF>{2}</color><size=90%>s</size>";
        private string timeFormatNoText = "<color=#009EC8FF>{0}</color><size=90%>m</size> <color=#009EC8FF>{1}</color><size=90%>s</size>";

        /// <summary>
        /// Write-only. Assigning a definition refreshes the name and description at once; the price
        /// needs a separate UpdatePrice call.
        /// </summary>
        public ChestDef Def
        {
            set
            {
                _def = value;
                UpdateView();
            }
        }

        void Awake()
        {
            // Fills the [Dependency] fields; it must run before _loc and _playerIdentity are used
            // below.
            ContainerHolder.Container.BuildUp(this);
            _loc.OnChangeLocale += UpdateView;
            _bestOffer.SetActive(false);

            var buttons = gameObject.GetComponentsInChildren<Button>(true);
            // The true argument includes inactive child buttons, so every button under this item
            // gets the click sound.
            foreach (var button in buttons)
                button.onClick.AddListener(() => MasterAudio.PlaySound("UiClick"));

            // TimeUntilDayEnds is in ticks of 100 ns, so 36,000,000,000 ticks gives one hour.
            _timeLeft = TimeSpan.FromTicks(_playerIdentity.TimeUntilDayEnds);
        }

        private void UpdateView()
        {
            if (_def == null)
                return;

            Name.text = _loc.Get(_def.Name);
            // The description key is the name key with "_description" appended, so name key N
            // reads text N_description.
            Description.text = _loc.Get(_def.Name + "_description");
        }

        /// <summary>
        /// index picks the icon as "chest_0" + index, so 3 gives "chest_03". Free chests ignore it
        /// and go to the cooldown label instead.
        /// </summary>
        public void UpdatePrice(int index)
        {
            if (_def == null || Price == null)
                return;

            if (_isFree)
            {
                IsFree = true;
                SetupFreeChest();
                return;
            }

            Icon.sprite = _spritesDatabase.GetSprite("chest_0" + index);
            IsFree = false;
            Price.text = string.Format("<color=#74E3E8FF>{0}</color> <sprite name=\"money_hard\">", _def.ImmediatelyOpenCost.ToString());
        }

        public void OnClickBuy()
        {
            if (!_clickable)
                return;

            if (Price == null)
                return;

            // The click is logged before the dialog opens, so purchases cancelled in the dialog
            // are counted too.
            GameStatistics.OnShopItemClick(_def.Id, PremiumShopScreen.CameFrom, SessionStatistics.SessionNumber);

            _dialogUtils.ConfirmIngamePurchase(_loc.Get(_def.Name), Price.text, () =>
            {
                var chestRewards = SharedLogicCommand.DesertWarsChestModule.BuyChestByTag(_def.Tag);
                // A null result means no chest was granted, so no animation is shown.
                if (chestRewards == null) return;

                _chestAnimator.ShowChest((ChestType)_def.ChestRarity, _def, chestRewards);
            });
        }

        public void OnClickFree()
        {
            if (!_clickable)
                return;

            // The daily claim is tried first; the ad path runs only when that claim yields
            // nothing.
            if (TryReceiveDailyReward())
                return;

            TryReceiveAdsReward();
        }

        /// <summary>
        /// A chest without a daily cooldown shows FREE. Otherwise a timer to the end of the day
        /// starts, and the label shows the watch-ad prompt, or a live countdown if ads are also on
        /// cooldown.
        /// </summary>
        private void SetupFreeChest()
        {
            if (!_freeStuffModule.IsOnDailyCooldown(FreeStuffModule.CooldownTypes.Chest, _sharedTime.Now))
            {
                Price.text = string.Format("<color=#74E3E8FF>{0}</color>", "FREE");
                return;
            }

            // The coroutines here are started on _updateProvider, so they belong to that component
            // rather than this one.
            _dailyCountdown = _updateProvider.Restart(_dailyCountdown, DailyCooldownCoroutine());
            if (!_freeStuffModule.IsOnAdsCooldown(FreeStuffModule.CooldownTypes.Chest, _sharedTime.Now))
            {
                Price.text = string.Format("<color=#74E3E8FF>{0}</color> <sprite=\"freeStaff\" name=\"TV-Icon\">", _loc.Get("WhatchAd"));
            }
            else
            {
                _adsCountdown = _updateProvider.Restart(_adsCountdown, AdsCooldownCoroutine());
            }
        }

        private bool TryReceiveAdsReward()
        {
            if (_freeStuffModule.IsOnAdsCooldown(FreeStuffModule.CooldownTypes.Chest, _sharedTime.Now))
                return false;

            // The chest is granted only in the ad callback; true here means the ad was requested,
            // not that a chest was given.
            _ads.ShowAd(ReceiveAdsChest, "rewardedVideo");
            return true;
        }

        private void ReceiveAdsChest()
        {
            var chestRewards = SharedLogicCommand.FreeStuffModule.GiveAdsChestToPlayer(_def.Tag);
            if (chestRewards == null) return;

            _chestAnimator.ShowChest(ChestType.Ad, _def, chestRewards);
            _adsCountdown = _updateProvider.Restart(_adsCountdown, AdsCooldownCoroutine());
        }

        private bool TryReceiveDailyReward()
        {
            // The shared-logic command decides eligibility itself; null means no daily chest,
            // which sends OnClickFree on to the ad path.
            var chestRewards = SharedLogicCommand.FreeStuffModule.GiveDailyChestToPlayer(_def.Tag);
            if (chestRewards == null)
                return false;

            _chestAnimator.ShowChest(ChestType.Ad, _def, chestRewards);

            // Runs after the claim so the label reflects the daily cooldown that has just started.
            SetupFreeChest();
            _dailyCountdown = _updateProvider.Restart(_dailyCountdown, DailyCooldownCoroutine());
            return true;
        }

        /// <summary>
        /// Re-reads the chest ad cooldown once per second and renders it. TimeSpan.Hours is only
        /// the hours part, so 1:05:03 shows 1h 5m 3s and 0:04:07 uses the short form 4m 7s.
        /// </summary>
        private IEnumerator AdsCooldownCoroutine()
        {
            var type = FreeStuffModule.CooldownTypes.Chest;
            _timeLeft = _freeStuffModule.RemainingToOpenTime(type, _sharedTime.Now);
            while (_timeLeft.TotalSeconds > 0)
            {
                _timeLeft = _freeStuffModule.RemainingToOpenTime(type, _sharedTime.Now);
                _stringBuilder.Length = 0;
                if (_timeLeft.Hours > 0)
                    _stringBuilder.ConcatFormat(timeFormatNoTextHours, _timeLeft.Hours, _timeLeft.Minutes, _timeLeft.Seconds);
                else
                    _stringBuilder.ConcatFormat(timeFormatNoText, _timeLeft.Minutes, _timeLeft.Seconds);

                Price.SetText(_stringBuilder);
                yield return _timerUpdateStep;
            }

            // After the countdown, the label becomes the watch-ad prompt while the daily claim is
            // still used up. Otherwise it shows FREE.
            _stringBuilder.Length = 0;
            if (_freeStuffModule.IsOnDailyCooldown(type, _sharedTime.Now))
            {
                _stringBuilder.ConcatFormat("<color=#74E3E8FF>{0}</color> <sprite=\"freeStaff\" name=\"TV-Icon\">", _loc.Get("WhatchAd"));
            }
            else
            {
                _stringBuilder.ConcatFormat("<color=#74E3E8FF>{0}</color>", "FREE");
            }

            Price.SetText(_stringBuilder);
        }

        /// <summary>
        /// Waits in real time, unaffected by Time.timeScale, until the player's day ends, then
        /// shows FREE. For example, 3 hours left waits 10,800 s.
        /// </summary>
        private IEnumerator DailyCooldownCoroutine()
        {
            _timeLeft = TimeSpan.FromTicks(_playerIdentity.TimeUntilDayEnds);
            yield return new WaitForSecondsRealtime((float)_timeLeft.TotalSeconds);

            _stringBuilder.Length = 0;
            _stringBuilder.ConcatFormat("<color=#74E3E8FF>{0}</color>", "FREE");
            Price.SetText(_stringBuilder);
            // The FREE label stays: an ad countdown still running on the provider stops.
            _updateProvider.Stop(_adsCountdown);
        }

        void OnDestroy()
        {
            // Unsubscribes so that a destroyed item is not refreshed on later locale changes, and
            // stops its countdowns on the provider.
            _loc.OnChangeLocale -= UpdateView;
            _updateProvider.Stop(_dailyCountdown);
            _updateProvider.Stop(_adsCountdown);
        }
    }
}
