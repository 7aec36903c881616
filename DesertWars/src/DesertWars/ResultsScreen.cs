/*
 * Fills a post-battle results screen when its object is enabled, using the battle results, the
 * active car clone and the king chest and chest slot modules. It then reveals stars, rewards and
 * the king chest counter through delayed coroutines. SetActive and Enable add 0.4 seconds to the
 * shared delay fields each time they are started with a true flag, but each coroutine waits for
 * the delay value it was given when started. Update refreshes the king chest and ads crate
 * countdown texts every frame. Receive buttons get listeners in OnEnable and lose them in
 * OnDisable. Close hands out any premium chest and clears the stored result.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using DarkTonic.MasterAudio;
using DraviBex.Components;
using DraviBex.Localization;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic.Events;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using DraviBex.Utils;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Application = UnityEngine.Application;

namespace DesertWars
{
    /// <summary>
    /// Also handles pointer-down on the screen, showing a balloon hint chosen by the name of the
    /// clicked object.
    /// </summary>
    public class ResultsScreen : MonoBehaviour, IPointerDownHandler
    {
        /// <summary>
        /// Filled by ContainerHolder.Container.BuildUp in Awake and null before then, so no member
        /// may use them earlier.
        /// </summary>
        [Dependency] private Gui _gui;
        [Dependency] private BattleResultsModule _battleResultsModule;
        [Dependency] private PremiumModule _premiumModule;
        [Dependency] private SharedTime _sharedTime;
        [Dependency] private DefinitionsContainer _definitionsContainer;
        [Dependency] private CarsModule _carsModule; 
        [Dependency] private HonorPointsCalculator _honorPointsCalculator;
        [Dependency] private DesertWarsPurchaser _purchaser;
        [Dependency] private Rarity _rarity;
        [Dependency] private ScoreboardStateHolder _scoreboardStateHolder;
        [Dependency] private LocalizationData _localizationData;
        [Dependency] private SpritesDatabase _spritesDatabase;
        [Dependency] private KingChestModule _kingChestModule;
        [Dependency] private AdsManager _ads;
        [Dependency] private ChestSlotsModule _chestSlotsModule;

        [Header("Player")]
        [SerializeField] private TextMeshProUGUI _carName;
        [SerializeField] private TextMeshProUGUI _weaponName;
        [SerializeField] private TextMeshProUGUI _upgradeText;
        [SerializeField] private TextMeshProUGUI _upgrade;
        [SerializeField] private Image _icon;
        [Header("Statistics block")]
        [SerializeField] private TextMeshProUGUI _deaths;
        [SerializeField] private TextMeshProUGUI _kills;
        [SerializeField] private TextMeshProUGUI _barrels;
        [Header("Stars")]
        [SerializeField] private GameObject _pickups;
        [SerializeField] private GameObject _mvp;
        [SerializeField] private Image _victoryStar;
        [SerializeField] private Image _fragsStar;
        [SerializeField] private Image _pickupsStar;
        [SerializeField] private Image _mvpStar;
        [SerializeField] TweenAnimation _kingChestTween;
        [SerializeField] TweenAnimation _kingStarTween;
        [Header("No premium")]
        [SerializeField] private CanvasGroup _noPremiumGroup;
        [SerializeField] private TextMeshProUGUI _ingame;
        [SerializeField] private Button _receiveButton;
        [SerializeField] private GameObject _crate;
        [SerializeField] private GameObject _ingameRewardGo;
        [SerializeField] private TextMeshProUGUI _crateTxt;
        [SerializeField] private TextMeshProUGUI _premiumCrateTxt;
        [SerializeField] private GameObject _adsCrateNoPremium;
        [SerializeField] private TextMeshProUGUI _adsBtnText;
        [SerializeField] private TextMeshProUGUI _adsCrateText;
        [SerializeField] private TextMeshProUGUI _adsCrateCooldown;
        [Header("Premium")]
        [SerializeField] private CanvasGroup _premiumGroup;
        [SerializeField] private TextMeshProUGUI _ingamePremium;
        [SerializeField] private TextMeshProUGUI _realPremium;
        [SerializeField] private TextMeshProUGUI _victoryCount;
        [SerializeField] private GameObject _getPremiumButton;
        [SerializeField] private Image[] _premiumStars;
        [SerializeField] private TweenAnimation[] _premiumStarsTweens;
        [SerializeField] private GameObject _premiumIngameGo;
        [SerializeField] private GameObject _premiumRealGo;
        [SerializeField] private GameObject _premiumCrateGo;
        [SerializeField] private GameObject _premiumDefaultCrateGo;
        [SerializeField] private GameObject _premiumAdsCrateGo;
        [SerializeField] private TextMeshProUGUI _premiumAdsBtnText;
        [SerializeField] private TextMeshProUGUI _premiumAdsCrateText;
        [SerializeField] private TextMeshProUGUI _premiumAdsCrateCooldown;
        [Header("Stuff to visualize active subscription")]
        [SerializeField] private Image _maskBG;
        [SerializeField] private Mask _maskPremium;
        [SerializeField] private GameObject _maskUnderline;
        [SerializeField] private Image _maskBG_forPremBlock;
        [SerializeField] private Mask _maskPremium_forPremBlock;
        [SerializeField] private GameObject _maskUnderline_forPremBlock;
        [SerializeField] private Button _receiveWithPremiumButton;
        [Header("Captions")]
        [SerializeField] private GameObject _victory;
        [SerializeField] private GameObject _defeat;

        [Header("Settings")]
        [SerializeField] private float _transparentCanvasGroupAlpha;

        [Header("King Chest")]
        [SerializeField] private Color _kingChestInactiveColor;
		[SerializeField] private Color _kingChestActiveColor;
		[SerializeField] private Image _kingChestIcon;
		[SerializeField] private Button _kingChestButton;
		[SerializeField] private Slider _kingChestSlider;
		[SerializeField] private TextMeshProUGUI _kingChestCounter;
		[SerializeField] private GameObject _cooldownBlocker;
		[SerializeField] private TextMeshProUGUI _cooldownText;
        [SerializeField] private GameObject _isCubeMode;

        /// <summary>
        /// Delay accumulators that SetActive and Enable advance by 0.4 s when their flag is true
        /// and incrementDelay is left true. The increment happens inside StartCoroutine, so the
        /// next call in OnEnable already reads the larger value.
        /// </summary>
        float _delay;
        float _premDelay;
        float _starsDelay;
        /// <summary>
        /// One builder with a capacity and a maximum of 128 is reused for every text here. Each use
        /// resets Length to 0 first, and appending beyond 128 characters throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private StringBuilder _stringBuilder = new StringBuilder(128, 128);

        /// <summary>
        /// The last hint shown by OnPointerDown; OnDisable hides it.
        /// </summary>
        private BalloonHint _balloonHint;

        private void Awake()
        {
            // Must come first, because every [Dependency] field is read below.
            ContainerHolder.Container.BuildUp(this);
            // Kept for the object's whole lifetime and removed in OnDestroy; OnBuyPremium ignores
            // the event while the object is inactive.
            _premiumModule.OnBuyPremium.Subscribe(OnBuyPremium);

            // Stars and reward objects start hidden so the delayed SetActive coroutines in
            // OnEnable can reveal them one after another.
            _victoryStar.gameObject.SetActive(false);
            _fragsStar.gameObject.SetActive(false);
            _pickupsStar.gameObject.SetActive(false);
            _mvpStar.gameObject.SetActive(false);

            _premiumCrateGo.gameObject.SetActive(false);
            _premiumIngameGo.gameObject.SetActive(false);
            _premiumRealGo.gameObject.SetActive(false);
            _ingameRewardGo.gameObject.SetActive(false);
            _crate.gameObject.SetActive(false);
            _premiumDefaultCrateGo.gameObject.SetActive(false);
			_kingChestButton.onClick.AddListener(OnKingChestClick);

            // This marker is shown only in GrabPoints mode.
            _isCubeMode.SetActiveFast(GameModePicker.GameMode == GameMode.GrabPoints);
        }


        private void OnDestroy()
        {
            _premiumModule.OnBuyPremium.Unsubscribe(OnBuyPremium);
			_kingChestButton.onClick.RemoveListener(OnKingChestClick);
        }

        private void OnEnable()
        {
            var results = _battleResultsModule.Results;

            var carState = _carsModule.ActiveCarClone;
            var carDef = _definitionsContainer.Defs.CarDefDict[carState.CarId];
            var carUpgradeDef = _definitionsContainer.Defs.CarUpgradeDefDict[carState.UpgradeId];
            var weaponDef = _definitionsContainer.Defs.WeaponDefDict[carState.MainWeaponId];
            var weaponUpgradeDef = _definitionsContainer.Defs.WeaponUpgradeDefDict[carState.MainWeaponUpgradeId];

            _carName.text = _localizationData.Get(carDef.Name);
            _carName.color = _rarity.GetRarity(carDef.Rarity).Color;
            // Levels are stored zero-based and shown one-based, so Level 0 displays "1". This
            // field shows the car upgrade, while _upgradeText shows the weapon upgrade.
            _upgrade.text = (carUpgradeDef.Level + 1).ToString();
            _upgradeText.text = string.Format("{0} {1}", _localizationData.Get("upgrade_caption"), weaponUpgradeDef.Level + 1);
            _weaponName.text = _localizationData.Get(weaponDef.Name);
            _weaponName.color = _rarity.GetRarity(weaponDef.Rarity).Color;

            _icon.gameObject.SetActiveFast(true);
            _icon.sprite = _spritesDatabase.GetSprite(carDef.Icon);

            _deaths.text = results.Deaths.ToString(CultureInfo.InvariantCulture);
            _kills.text = results.Destroyed.ToString(CultureInfo.InvariantCulture);
            _barrels.text = results.Collected.ToString(CultureInfo.InvariantCulture);

            // The false/true flag picks the non-premium or the premium in-game revenue.
            _ingame.text = StringCache.ToStringFast(_battleResultsModule.GetBattleRevenueIngame(false));
            _ingamePremium.text = StringCache.ToStringFast(_battleResultsModule.GetBattleRevenueIngame(true));
            _realPremium.text = StringCache.ToStringFast(_battleResultsModule.GetBattleRevenueReal());

            _stringBuilder.Length = 0;
            // The same chest text goes to both the regular and the premium crate label.
            _stringBuilder.Append(_battleResultsModule.GotChest() ? _localizationData.Get("Chest") : _localizationData.Get("NoSlotsAvailableForCrate"));
            _crateTxt.SetText(_stringBuilder);
            _premiumCrateTxt.SetText(_stringBuilder);

            _stringBuilder.Length = 0;
            // On victory the label is always QuestCollect. On defeat it is WatchAds only when a
            // slot is empty and the cooldown is negative, e.g. -5 s; otherwise it is Resume.
            _stringBuilder.Append(results.Victory ? _localizationData.Get("QuestCollect") :
                _chestSlotsModule.HasAnyEmptySlots() && _chestSlotsModule.GetAdsChestCooldown(_sharedTime.Now).TotalSeconds < 0
                    ? _localizationData.Get("WatchAds")
                    : _localizationData.Get("Resume"));
            _adsBtnText.SetText(_stringBuilder);
            _premiumAdsBtnText.SetText(_stringBuilder);

            _stringBuilder.Length = 0;
            // When no slot is empty, a second, smaller coloured line is added. Update overwrites
            // this text while the cooldown is zero or more.
            _stringBuilder.ConcatFormat(
                _chestSlotsModule.HasAnyEmptySlots() ? "{0}" : "{0} \n<size=80%><color=#FF4B4BFF>{1}</color></size>",
                _localizationData.Get("AdsCrate"), _localizationData.Get("NoSlotsAvailableForCrate"));

            _adsCrateText.SetText(_stringBuilder);
            _premiumAdsCrateText.SetText(_stringBuilder);

            _victory.SetActiveFast(results.Victory);
            _defeat.SetActiveFast(!results.Victory);

            // Victory or full slots make both buttons close the screen; otherwise they start
            // WatchAds, which checks the slot and cooldown again.
            if (results.Victory || !_chestSlotsModule.HasAnyEmptySlots())
            {
                _receiveButton.onClick.AddListener(Close);
                _receiveWithPremiumButton.onClick.AddListener(Close);
            }
            else
            {
                _receiveButton.onClick.AddListener(WatchAds);
                _receiveWithPremiumButton.onClick.AddListener(WatchAds);
            }           

            // Counts the stars earned this battle, one each for victory, most kills, most pickups
            // and MVP, giving 0 to 4.
            var count = 0;

            if (results.Victory)
                count++;

            if (results.MostKills)
                count++;

            if (results.MostPickups)
                count++;

            if (results.MVP)
                count++;

            // Starts the counter at Stars minus this battle's stars so the loop below counts up to
            // Stars.
            var all = _kingChestModule.Stars - count;

            // Each pass schedules the next number at the current _delay, and the Enable call then
            // pushes _delay on by 0.4 s. Example: Stars 10 and count 3 with _delay 0 show 8 at 0
            // s, 9 at 0.4 s and 10 at 0.8 s.
            _delay = 0.0f;
            if (!_kingChestModule.IsInCooldown(_sharedTime.Now) && !_kingChestModule.CanOpen())
            {
                for (int i = 0; i < count; i++)
                {
                    all++;
                    StartCoroutine(SetText(_kingChestCounter, _delay, all.ToStringFast()));
                    StartCoroutine(Enable(_kingStarTween, _delay, true));
                }         
            }

            // When the chest can be opened, the counter is set at once to Stars/25 with no
            // count-up.
            if (_kingChestModule.CanOpen())
            {
                _stringBuilder.Length = 0;
                _stringBuilder.ConcatFormat("<color=#74E3E8FF>{0}</color>/{1}", _kingChestModule.Stars, KingChestModule.MaxStars);
                _kingChestCounter.SetText(_stringBuilder);
            }

			// Restarts the delay chain for the star reveal. Each star that is shown moves later
			// stars on by 0.4 s: with victory and most kills, the first shows at 0 s and the
			// second at 0.4 s.
			_delay = 0.0f;
            StartCoroutine(SetActive(_victoryStar.gameObject, _delay, results.Victory));
            StartCoroutine(SetActive(_fragsStar.gameObject, _delay, results.MostKills));
            StartCoroutine(SetActive(_pickupsStar.gameObject, _delay, results.MostPickups));
            StartCoroutine(SetActive(_mvpStar.gameObject, _delay, results.MVP));
			StartCoroutine(Enable(_kingChestTween, _delay, _kingChestModule.CanOpen()));

			// Reward objects share this chain through _premDelay: on victory the crate shows first
			// and the in-game reward 0.4 s later.
			_premDelay = _delay;
            StartCoroutine(SetActive(_crate, _premDelay, results.Victory));
            StartCoroutine(SetActive(_ingameRewardGo, _premDelay, results.Victory));
            StartCoroutine(SetActive(_adsCrateNoPremium, _premDelay, !results.Victory));

            // Premium stars that have been earned take the colour of rarity 3.
            var rarity = _rarity.GetRarity(3).Color;
            int victoryCount = _battleResultsModule.PremiumChestStars;
            // Premium stars are spaced 0.1 s apart on their own counter. Their Enable calls pass
            // incrementDelay false, so they leave the shared delays unchanged.
            var incDelay = _delay;
            var pDelay = 0f;


            for (var i = 0; i < 3; i++)
            {
                // Reset to gray first because the star images keep their colour between enables.
                _premiumStars[i].color = Color.gray;
                StartCoroutine(SetColor(_premiumStars[i], incDelay, i < victoryCount, rarity));
                StartCoroutine(Enable(_premiumStarsTweens[i], incDelay, i < victoryCount, false));
				incDelay += 0.1f;
                pDelay += 0.1f;
            }

            // Runs after the three premium stars, at incDelay, which is _delay plus 0.3 s.
            StartCoroutine(SetColor(_kingChestIcon, incDelay, _kingChestModule.CanOpen(), _kingChestModule.CanOpen()? _kingChestActiveColor : _kingChestInactiveColor));
            // The premium crate appears once PremiumChestStars reaches 3 or more.
            StartCoroutine(SetActive(_premiumCrateGo, incDelay, victoryCount >= 3));
            

            // After the loop pDelay is 0.3, so premium rewards follow the premium stars.
            _premDelay = _delay + pDelay;
            StartCoroutine(SetActive(_premiumDefaultCrateGo, _premDelay, results.Victory));
            StartCoroutine(SetActive(_premiumIngameGo, _premDelay, results.Victory));
            StartCoroutine(SetActive(_premiumRealGo, _premDelay, results.Victory));
            StartCoroutine(SetActive(_premiumAdsCrateGo, _premDelay, !results.Victory));
            
            _victoryCount.text = string.Format("{0} {1}/3", _localizationData.Get("Victory"), victoryCount);

            // The pickups statistic shows only in GrabPoints mode and the MVP statistic only in
            // TeamDeathmatch.
            _pickups.SetActive(GameModePicker.GameMode == GameMode.GrabPoints);
            _mvp.SetActive(GameModePicker.GameMode == GameMode.TeamDeathmatch);

            UpdatePremiumState();

            MasterAudio.PlaySound("CreditCalculation");
        }

        private void OnDisable()
        {
            // Removes the listeners OnEnable added so they don't pile up over re-enables.
            // RemoveAllListeners leaves listeners assigned in the Inspector in place.
            _receiveButton.onClick.RemoveAllListeners();
            _receiveWithPremiumButton.onClick.RemoveAllListeners();

            if (_balloonHint != null)
            {
                _gui.Hide(_balloonHint.gameObject);
            }
        }

        private void Update()
        {
            // Runs every frame, so the countdown texts tick while the screen is open.
            UpdateKingChest();

            var cooldown = _chestSlotsModule.GetAdsChestCooldown(_sharedTime.Now);
            // A cooldown of zero or more means the ads crate is still cooling down, and its label
            // switches to an hours/minutes/seconds countdown.
            if (cooldown.TotalSeconds >= 0)
            {
                _stringBuilder.Length = 0;
                _stringBuilder.ConcatFormat("{0} \n<size=80%><color=#FF4B4BFF>{1}h {2}m {3}s</color></size>",
                                                _localizationData.Get("AdsCrate"), 
                                                        _chestSlotsModule.GetAdsChestCooldown(_sharedTime.Now).Hours.ToStringFast(),
                                                        _chestSlotsModule.GetAdsChestCooldown(_sharedTime.Now).Minutes.ToStringFast(),
                                                        _chestSlotsModule.GetAdsChestCooldown(_sharedTime.Now).Seconds.ToStringFast());
                _adsCrateText.SetText(_stringBuilder);
                _premiumAdsCrateText.SetText(_stringBuilder);
            }

        }

        /// <summary>
        /// If the king chest can't be opened yet, an info popup appears. Otherwise the chest is
        /// opened through the shared logic command and its rewards are shown.
        /// </summary>
        private void OnKingChestClick()
        {            
            if (!_kingChestModule.CanOpen())
            {
                _gui.Show<SuperChestPopupScreen>(GuiScreenType.TopPopup);
            }
            else
            {

                var rewards = SharedLogicCommand.KingChestModule.TryOpenChest();

                var popup = _gui.Show<ChestPopupScreen>(GuiScreenType.TopPopup);
                popup.ShowRewards(KingChestModule.ChestTag, rewards);
            }

        }

        /// <summary>
        /// The blocker shows only during cooldown, but the cooldown text is rebuilt every frame
        /// whatever the state.
        /// </summary>
        private void UpdateKingChest()
        {
            _cooldownBlocker.SetActiveFast(_kingChestModule.IsInCooldown(_sharedTime.Now));

            _stringBuilder.Length = 0;
            _stringBuilder.ConcatFormat("{0} \n{1}h {2}m {3}s", _localizationData.Get("NextKingchestInTime"), _kingChestModule.cooldown.Hours.ToStringFast(), _kingChestModule.cooldown.Minutes.ToStringFast(), _kingChestModule.cooldown.Seconds.ToStringFast());
            
            _cooldownText.SetText(_stringBuilder);
        }

        private void OnBuyPremium()
        {
            // Unity cannot start a coroutine on an inactive object, so the event is dropped while
            // the screen is hidden.
            if (!gameObject.activeSelf)
            {
                return;
            }

            StartCoroutine(DelayedPremiumBonus());
        }

        /// <summary>
        /// Resumes on the next frame, then refreshes the layout and grants the bonus with the
        /// current subscription state.
        /// </summary>
        private IEnumerator DelayedPremiumBonus()
        {
            yield return null;

            UpdatePremiumState();
            SharedLogicCommand.BattleResultsModule.GivePremiumAccountBonus(_purchaser.IsAnySubscriptionActive());
        }

        /// <summary>
        /// Swaps which receive button shows, fades the group that doesn't match the subscription,
        /// and switches the paired mask parts to the other block.
        /// </summary>
        private void UpdatePremiumState()
        {
            var hasSubscription = _purchaser.IsAnySubscriptionActive();

            _getPremiumButton.SetActiveFast(!hasSubscription);
            _receiveButton.gameObject.SetActiveFast(!hasSubscription);
            _receiveWithPremiumButton.gameObject.SetActiveFast(hasSubscription);

            _premiumGroup.alpha = hasSubscription ? 1f : _transparentCanvasGroupAlpha;
            _noPremiumGroup.alpha = hasSubscription ? _transparentCanvasGroupAlpha : 1f;

            _maskBG.enabled = hasSubscription;
            _maskBG_forPremBlock.enabled = !hasSubscription;
            _maskPremium.enabled = hasSubscription;
            _maskPremium_forPremBlock.enabled = !hasSubscription;
            _maskUnderline.SetActiveFast(hasSubscription);
            _maskUnderline_forPremBlock.SetActiveFast(!hasSubscription);
        }

        public void BuyPremium()
        {
            _gui.Show<PremiumScreen>(GuiScreenType.TopPopup);
        }

        /// <summary>
        /// The screen closes before any premium chest is opened. CleanResult runs whether or not
        /// the chest gave rewards.
        /// </summary>
        public void Close()
        {
            _gui.Close(gameObject);

            // A null return means no premium chest rewards, and no popup is shown.
            var premiumRewards = SharedLogicCommand.BattleResultsModule.TryOpenPremiumChest(_purchaser.IsAnySubscriptionActive());
            if (premiumRewards != null)
            {
                var popup = _gui.Show<ChestPopupScreen>(GuiScreenType.Popup);
                popup.ShowRewards(BattleResultsModule.ChestTag, premiumRewards);
            }
			
            SharedLogicCommand.BattleResultsModule.CleanResult();
        }

        /// <summary>
        /// The delay fields advance synchronously when StartCoroutine is called, before the first
        /// yield. The wait itself uses the delay value passed in at that moment.
        /// </summary>
        private IEnumerator SetActive(GameObject obj, float delay, bool isActive, bool incrementDelay = true)
        {
            if (isActive)
            {
                if(incrementDelay)
                {
                    _delay += 0.4f;
                    _premDelay += 0.4f;
                    _starsDelay += 0.4f;
                }
            }

            yield return new WaitForSeconds(delay);
            obj.SetActive(isActive);
        }

        /// <summary>
        /// After the delay the tween is enabled for 0.35 s and then disabled again. With isActive
        /// false it only stays disabled.
        /// </summary>
        private IEnumerator Enable(TweenAnimation obj, float delay, bool isActive, bool incrementDelay = true)
        {
            if (isActive)
            {
                if(incrementDelay)
                {
                    _delay += 0.4f;
                    _premDelay += 0.4f;
                    _starsDelay += 0.4f;
                }
            }

            yield return new WaitForSeconds(delay);
            obj.enabled = isActive;
            yield return new WaitForSeconds(0.35f);
            obj.enabled = false;

        }

        private IEnumerator SetColor(Image image, float delay, bool isOnColor, Color onColor)
        {
            yield return new WaitForSeconds(delay);
            image.color = isOnColor ? onColor : Color.gray;
        }

        /// <summary>
        /// The value string is fixed by the caller. The slider is always set to the current
        /// Stars/25, e.g. 10 stars give 0.4, whatever number is shown.
        /// </summary>
        private IEnumerator SetText(TextMeshProUGUI text, float delay, string value)
        {
            yield return new WaitForSeconds(delay);
            _stringBuilder.Length = 0;
            _stringBuilder.ConcatFormat("<color=#74E3E8FF>{0}</color>/{1}", value, KingChestModule.MaxStars);
            text.SetText(_stringBuilder);
			_kingChestSlider.value = _kingChestModule.Stars / (float) KingChestModule.MaxStars;
        }

        /// <summary>
        /// Checks again at click time, since slots may have filled or the cooldown may have started
        /// since OnEnable. If so, the screen just closes.
        /// </summary>
        private void WatchAds()
        {
            if (!_chestSlotsModule.HasAnyEmptySlots() || _chestSlotsModule.GetAdsChestCooldown(_sharedTime.Now).Ticks > 0)
            {
                Close();
                return;
            }

            // The rewarded-video callback grants the ads chest, closes the screen and records the
            // view.
            _ads.ShowAd(() =>
            {
                SharedLogicCommand.ChestSlotsModule.GiveAdsChest();
                Close();
                GameStatistics.OnVideoWatched(_gui.TopScreen.name, "AfterBattle", "Chest");
            }, "rewardedVideo");
        }

        /// <summary>
        /// Names are matched case-insensitively in the order crate, ingame, real. An unmatched
        /// click hides an existing hint. If no hint exists yet, one is shown with an empty key.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            var go = eventData.pointerCurrentRaycast.gameObject;
            var hint = string.Empty;

            if (go.name.ToLower().Contains("crate"))
                hint = "crate";
            else if (go.name.ToLower().Contains("ingame"))
                hint = "ingame";
            else if (go.name.ToLower().Contains("real"))
                hint = "real";
            else if (_balloonHint != null)
            {
                _balloonHint.HideBalloonHint();
                return;
            }

            _balloonHint = _gui.Show<BalloonHint>(GuiScreenType.BalloonHintContainer);
            _balloonHint.ShowBalloonHint(eventData, hint, true);
        }
    }
}
