/*
 * Shows one hard-currency bank pack and handles either an in-app purchase or a free claim.
 * Assigning Def fills the name and icon. UpdatePrice then uses the last underscore segment of the
 * product id to decide whether the pack is paid or free, and attaches the matching click handler
 * to the item's own Button. Paid packs go through the purchaser. Free packs try the daily grant,
 * then a rewarded ad, and show a reward popup. The Price label moves between FREE, watch-ad and
 * countdown states through coroutines run on the update provider.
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
using System.Text;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace DesertWars
{
    public class MoneyShopItem : PremiumShopItemBase
    {
        [Dependency]
        private Gui _gui;
        [Dependency]
        private AdsManager _ads;
        [Dependency]
        private PlayerIdentity _playerIdentity;
        [Dependency]
        private FreeStuffModule _freeStuffModule;
        [Dependency]
        private SharedTime _sharedTime;
        [Dependency]
        private MoneyModule _moneyModule;
        [Dependency]
        private UpdateProvider _updateProvider;

        private TimeSpan _timeLeft;
        /// <summary>
        /// The Button on this same GameObject. It is looked up in UpdatePrice, which attaches
        /// either OnClickBuy or OnClickFree to it.
        /// </summary>
        private Button _btn;

        private BankCardsDef _def;
        private StringBuilder _stringBuilder = new StringBuilder();
        private WaitForSeconds _timerUpdateStep = new WaitForSeconds(1);
        /// <summary>
        /// The countdowns this item runs on the update provider: each new one takes the place of
        /// the one before, and both stop there when the item is destroyed.
        /// </summary>
        private Coroutine _dailyCountdown;
        private Coroutine _adsCountdown;

        private string timeFormatNoTextHours = "<color=#009EC8FF>{0}</color><size=90%>h <color=#009EC8FF>{1}</color><size=90%>m</size> <color=#009EC8FF>{2}</color><size=90%>s</size>";
        private string timeFormatNoText = "<color=#009EC8FF>{0}</color><size=90%>m</size> <color=#009EC8FF>{1}</color><size=90%>s</size>";

        /// <summary>
        /// The view is refreshed before the price, so the name and icon are set even when the price
        /// step returns early.
        /// </summary>
        public BankCardsDef Def
        {
            set
            {
                _def = value;
                UpdateView();
                UpdatePrice();
            }
        }

        protected override void UpdatePrice()
        {
            if (_def == null || Price == null)
                return;

            // Fetched here because both setup methods below add listeners to it. A second call
            // (Def set again, prices refreshed) takes the old click handler off first.
            _btn = GetComponent<Button>();
            _btn.onClick.RemoveListener(OnClickBuy);
            _btn.onClick.RemoveListener(OnClickFree);

            // Only the last segment counts: an id ending in "_free" is a free item, and any other
            // ending, such as "_2", is paid.
            var productIDSplit = _def.Id.Split('_');
            var lastIndex = productIDSplit[productIDSplit.Length - 1];
            if (!lastIndex.Equals("free"))
            {
                SetupPaidItem();
            }
            else
            {
                SetupFreeItem();
            }
        }

        private void SetupPaidItem()
        {
            IsFree = false;
            // Requires a space-separated second part: "4.99 USD" renders 4.99 in colour followed
            // by USD.
            var split = _purchaser.GetPriceString(_def.Id, 1).Split(' ');
            Price.text = string.Format("<color=#74E3E8FF>{0}</color> {1}", split[0], split[1]);
            _btn.onClick.AddListener(OnClickBuy);
        }

        private void SetupFreeItem()
        {
            IsFree = true;

            // Runs injection before CheckCooldowns reads _freeStuffModule and _sharedTime.
            ContainerHolder.Container.BuildUp(this);
            CheckCooldowns();
            _btn.onClick.AddListener(OnClickFree);
        }

        /// <summary>
        /// Same label choice as the chest item, but it uses the Hard cooldown type for both daily
        /// and ad checks.
        /// </summary>
        private void CheckCooldowns()
        {
            if (!_freeStuffModule.IsOnDailyCooldown(FreeStuffModule.CooldownTypes.Hard, _sharedTime.Now))
            {
                Price.text = string.Format("<color=#74E3E8FF>{0}</color>", "FREE");
                return;
            }

            _dailyCountdown = _updateProvider.Restart(_dailyCountdown, DailyCooldownCoroutine());

            if (!_freeStuffModule.IsOnAdsCooldown(FreeStuffModule.CooldownTypes.Hard, _sharedTime.Now))
            {
                Price.text = string.Format("<color=#74E3E8FF>{0}</color> <sprite=\"freeStaff\" name=\"TV-Icon\">", Locale.Get("WhatchAd"));
            }
            else
            {
                _adsCountdown = _updateProvider.Restart(_adsCountdown, AdsCooldownCoroutine());
            }
        }

        private void ShowRewardMessage()
        {
            // The popup lists the pack's Amount under the "real" reward key.
            var popup = _gui.Show<QuestRewardPopupScreen>();
            var bank = _def;
            popup.SetRewards("real", bank.Amount);
        }

        protected override void UpdateView()
        {
            if (_def == null)
                return;

            // StringCache.builder is shared, so it is cleared first and copied into Name at once;
            // Amount 500 gives the hard-currency sprite followed by " 500".
            StringCache.builder.Length = 0;
            StringCache.builder.ConcatFormat("<sprite name=money_hard> {0}", _def.Amount);

            Name.SetText(StringCache.builder);
            // Sprite keys are looked up in lower case.
            Icon.sprite = _spritesDatabase.GetSprite(_def.Icon.ToLower());
        }

        public override void OnClickBuy()
        {
            if (!_clickable)
                return;

            if (Price == null)
                return;

            // The purchase is requested before the click is logged; the purchaser handles the
            // result, not this method.
            _purchaser.BuyProductID(_def.Id);
            GameStatistics.OnShopItemClick(_def.Id, PremiumShopScreen.CameFrom, SessionStatistics.SessionNumber);
        }

        public void OnClickFree()
        {
            if (!_clickable)
                return;

            if (TryReceiveDailyReward())
                return;

            TryReceiveAdsReward();
        }

        private bool TryReceiveDailyReward()
        {
            // Unlike the chest item, eligibility is checked here before the grant command is sent.
            if (_freeStuffModule.IsOnDailyCooldown(FreeStuffModule.CooldownTypes.Hard, _sharedTime.Now))
                return false;

            SharedLogicCommand.FreeStuffModule.GiveDailyHardToPlayer(_def.Id);

            // After the grant, the label is refreshed, the popup is shown and the timer to day end
            // is started.
            CheckCooldowns();
            ShowRewardMessage();


            _dailyCountdown = _updateProvider.Restart(_dailyCountdown, DailyCooldownCoroutine());
            return true;
        }

        private bool TryReceiveAdsReward()
        {
            if (_freeStuffModule.IsOnAdsCooldown(FreeStuffModule.CooldownTypes.Hard, _sharedTime.Now))
                return false;

            // The currency is granted and the popup shown only inside the ad callback; true means
            // the ad was requested.
            _ads.ShowAd(() =>
            {
                SharedLogicCommand.FreeStuffModule.GiveAdsHardToPlayer(_def.Id);
                ReceiveAdsItem();
            }, "rewardedVideo");

            return true;
        }

        private void ReceiveAdsItem()
        {
            _adsCountdown = _updateProvider.Restart(_adsCountdown, AdsCooldownCoroutine());
            ShowRewardMessage();
        }

        /// <summary>
        /// Ticks once per second until the Hard ad cooldown reaches zero; a non-zero hours part
        /// selects the h/m/s template.
        /// </summary>
        private IEnumerator AdsCooldownCoroutine()
        {
            var type = FreeStuffModule.CooldownTypes.Hard;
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

            // When the countdown ends, the label shows the watch-ad prompt while the daily grant
            // is still used up; otherwise it shows FREE.
            _stringBuilder.Length = 0;
            if (_freeStuffModule.IsOnDailyCooldown(type, _sharedTime.Now))
            {
                _stringBuilder.ConcatFormat("<color=#74E3E8FF>{0}</color> <sprite=\"freeStaff\" name=\"TV-Icon\">", Locale.Get("WhatchAd"));
            }
            else
            {
                _stringBuilder.ConcatFormat("<color=#74E3E8FF>{0}</color>", "FREE");
            }

            Price.SetText(_stringBuilder);
        }

        private IEnumerator DailyCooldownCoroutine()
        {
            _timeLeft = TimeSpan.FromTicks(_playerIdentity.TimeUntilDayEnds);
            // Real-time wait for the ticks left in the day, converted to seconds; for example, 1
            // hour left waits 3,600 s.
            yield return new WaitForSecondsRealtime((float)_timeLeft.TotalSeconds);

            _stringBuilder.Length = 0;
            _stringBuilder.ConcatFormat("<color=#74E3E8FF>{0}</color>", "FREE");
            Price.SetText(_stringBuilder);
            // The FREE label stays: an ad countdown still running stops.
            _updateProvider.Stop(_adsCountdown);
        }

        private void OnDestroy()
        {
            // Detaches the handlers that the base Awake attached and stops the countdowns.
            _purchaser.OnProductsLoaded -= UpdatePrice;
            Locale.OnChangeLocale -= UpdateView;
            _updateProvider.Stop(_dailyCountdown);
            _updateProvider.Stop(_adsCountdown);
        }
    }
}
