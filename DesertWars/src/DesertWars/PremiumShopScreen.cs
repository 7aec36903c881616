/*
 * Drives a four-tab shop screen for token deals, chests, crystal packs and premium subscriptions.
 * Start waits until the purchaser reports it is initialized, then builds all item cards from the
 * definitions. Until Start finishes, UpdateFreeStuff only hides the balloon hint; after that it
 * marks free chest and crystal offers. The current tab index is shared between the Show* methods
 * and UpdateFreeStuff, which shows highlight particles only on the visible tab. Each frame the
 * token deal timer is redrawn, and a shop refresh is requested once the module allows it.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityDI;
using DraviBex.Localization;
using DraviBex.UI;
using DraviBex.Utils;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic;
using TMPro;
using DarkTonic.MasterAudio;
using DraviBex.SharedLogicClient;
using DraviBex.SharedLogic.Modules;
using UnityEngine.EventSystems;
using System.Linq;
using System.Text;
using UnityEngine.SocialPlatforms;

namespace DesertWars
{
    /// <summary>
    /// Also handles pointer-down, so taps on specially named info areas open a balloon hint.
    /// </summary>
    public class PremiumShopScreen : TabPanel, IPointerDownHandler
    {
        [Dependency]
        private Definitions _definitions;
        [Dependency]
        private PremiumModule _premiumModule;
        [Dependency]
        private SharedTime _sharedTime;
        [Dependency]
        private LocalizationData _localizationData;
        [Dependency]
        private MoneyModule _moneyModule;
        [Dependency]
        private Gui _gui;
        [Dependency] private LevelInitializer _levelInitializer;
        [Dependency]
        private AudioMixerSettingsLoader _audioMixer;
        [Dependency]
        private DesertWarsPurchaser _purchaser;
        [Dependency]
        private FreeStuffModule _freeStuffModule;
        [Dependency]
        private TokenShopModule _tokenShopModule;
        [Dependency]
        private DialogUtils _dialogUtils;
        [Header("TokenShop")]
        [SerializeField] private RectTransform _tokenShopContainer;
        [SerializeField] private TokenShopItem _tokenShopItemPrefab;
        [SerializeField] private TextMeshProUGUI _tokenShopTimer;
        [Header("Premium")]
        [SerializeField] private RectTransform _premiumContainer;
        [SerializeField] private PremiumShopItem _premiumItemPrefab;
        [SerializeField] private TextMeshProUGUI _shopTitle;
        [SerializeField] private TextMeshProUGUI _premiumTimeLeft;
        [SerializeField] private GameObject _premiumTimer;
        [SerializeField] private Image _premiumSlider;

        [Header("Hard money")]
        [SerializeField] private RectTransform _hardMoneyContainer;
        [SerializeField] private MoneyShopItem _hardMoneyItemPrefab;
        [SerializeField] private GameObject _freeMoney;
        [SerializeField] private GameObject _freeMoneyBLink;

        [Header("Lootboxs")]
        [SerializeField] private RectTransform _lootboxContainer;
        [SerializeField] private LootboxShopItem _lootboxItemPrefab;
        [SerializeField] private LootboxShopItem _freeLootboxItemPrefab;
        [SerializeField] private GameObject _freeCrate;
        [SerializeField] private GameObject _freeCrateBLink;
        [SerializeField] private GameObject _blocker;

        /// <summary>
        /// Chest tags in display order. Index 0 is the free chest and gets the free-item prefab in
        /// Start, and each index is also passed to UpdatePrice.
        /// </summary>
        private static string[] premiumChests = {
            "chest_free",
            "chest_golden",
            "chest_mega",
            "chest_supreme"
        };

        private bool _isInitialized;

        /// <summary>
        /// Static marker for where the shop was opened from. TokenShopItem.Buy sends it with click
        /// statistics, and OnOutOfMoney sets it when it redirects here for missing crystals.
        /// </summary>
        public static string CameFrom = string.Empty;

        /// <summary>
        /// 0 tokens, 1 chests, 2 crystals, 3 premium; UpdateFreeStuff compares against 1 and 2.
        /// </summary>
        private int _currentTab = 0;
        /// <summary>
        /// Last hint window shown, kept so it can be hidden on a tab refresh, on disable or on an
        /// unrelated tap.
        /// </summary>
        private BalloonHint _balloonHint;
        private Color _noPremColor = new Color(0.9882353f, 0.7921569f, 0.2901961f, 1f);
        private StringBuilder _stringBuilder = new StringBuilder();

        /// <summary>
        /// Token slot cards in slot order, searched by RetryItemPurchase.
        /// </summary>
        List<TokenShopItem> _tokenShopItems = new List<TokenShopItem>();
        
        private void Awake()
        {
            // Fills the [Dependency] fields; Awake runs before OnEnable, which already uses the
            // modules.
            ContainerHolder.Container.BuildUp(this);
        }

        void OnEnable()
        {
            _moneyModule.OnOutOfMoney.Subscribe(OnOutOfMoney);
            _freeStuffModule.OnAdsStuffClaimed.Subscribe(UpdateFreeStuff);
            // Asks for new deals as soon as the screen opens if the rotation has expired, instead
            // of waiting for Update.
            if (_tokenShopModule.CanRefresh(_sharedTime.Now))
            {
                SharedLogicCommand.TokenShopModule.RefreshShop();
            }
            UpdateFreeStuff(FreeStuffModule.CooldownTypes.Daily);
        }

        private void UpdateFreeStuff(FreeStuffModule.CooldownTypes cooldownTypes)
        {
            if (_balloonHint != null)
            {
                _balloonHint.HideBalloonHint();
            }

            // Before Start finishes the card containers are empty, so nothing beyond hiding the
            // hint is done.
            if (!_isInitialized)
                return;

            // An offer counts as free if either the plain claim or the ad-based claim is off
            // cooldown. Chests use the Daily type and crystals the Weekly type, and both are
            // recomputed on every call whatever the argument.
            var hasFreeChest = !_freeStuffModule.IsOnDailyCooldown(FreeStuffModule.CooldownTypes.Daily, _sharedTime.Now) ||
                               !_freeStuffModule.IsOnAdsCooldown(FreeStuffModule.CooldownTypes.Daily, _sharedTime.Now);

            var hasFreeMoney = !_freeStuffModule.IsOnDailyCooldown(FreeStuffModule.CooldownTypes.Weekly, _sharedTime.Now) ||
                               !_freeStuffModule.IsOnAdsCooldown(FreeStuffModule.CooldownTypes.Weekly, _sharedTime.Now);

            _freeCrate.SetActiveFast(hasFreeChest);
            _freeMoney.SetActiveFast(hasFreeMoney);

            // Particles appear only on the free chest card and only while the chest tab (1) is
            // shown. Every other card is cleared, so switching tabs stops them.
            foreach (Transform t in  _lootboxContainer.transform)
            {
                var lootBoxShopItem = t.GetComponent<LootboxShopItem>();
                if (_currentTab == 1 && hasFreeChest && lootBoxShopItem.IsFree)
                {
                    lootBoxShopItem.ShowParticles();
                }
                else
                {
                    lootBoxShopItem.HideParticles();
                }
            }

            // Same rule for the free crystal card on the crystal tab (2).
            foreach (Transform t in _hardMoneyContainer.transform)
            {
                var moneyShopItem = t.GetComponent<MoneyShopItem>();
                if (_currentTab == 2 && hasFreeMoney && moneyShopItem.IsFree)
                {
                    moneyShopItem.ShowParticles();
                }
                else
                {
                    moneyShopItem.HideParticles();
                }
            }
        }

        IEnumerator Start()
        {
            // Templates stay in the scene inactive. Clones of an inactive object start inactive,
            // so their Awake and OnEnable run only at SetActive(true), after fields such as slotId
            // are set.
            _tokenShopItemPrefab.gameObject.SetActive(false);
            _premiumItemPrefab.gameObject.SetActive(false);
            _lootboxItemPrefab.gameObject.SetActive(false);
            _freeLootboxItemPrefab.gameObject.SetActive(false);
            _hardMoneyItemPrefab.gameObject.SetActive(false);
            
            // Keeps the blocker up every frame until the purchaser reports initialized; no cards
            // exist before that.
            while (!_purchaser.IsInitialized())
            {
                _blocker.SetActiveFast(true);
                yield return null;
            }

            _blocker.SetActiveFast(false);
            
            // Three token cards with slot ids 0 to 2, each reading its deal from the module slot
            // with the same id.
            for (int i = 0; i < TokenShopModule.SlotsCount; i++)
            {
                var item = Instantiate(_tokenShopItemPrefab, _tokenShopContainer, false);
                item.slotId = i;
                item.gameObject.SetActive(true);
                _tokenShopItems.Add(item);
            }

            for (int i = 0; i < _definitions.PremiumPackDefs.Count; i++)
            {
                // Definitions whose id contains "test" are skipped. The best-offer index refers to
                // the definition list, so if entry 1 is skipped no card is marked.
                if (_definitions.PremiumPackDefs[i].Id.Contains("test")) continue;
                
                var item = Instantiate(_premiumItemPrefab, _premiumContainer, false);
                item.gameObject.SetActive(true);
                item.Def = _definitions.PremiumPackDefs[i];
                if (i == 1)
                {
                    item.SetAsBestOffer();
                }
            }

            var cards = 0;
            for (int i = 0; i < _definitions.BankCardsDefs.Count; i++)
            {
                // Only hard-currency bank cards are listed; the best offer again goes by
                // definition index (2).
                if (_definitions.BankCardsDefs[i].MoneyType != MoneyType.HardMoney)
                {
                    continue;
                }
                var item = Instantiate(_hardMoneyItemPrefab, _hardMoneyContainer, false);
                item.gameObject.SetActive(true);
                item.Def = _definitions.BankCardsDefs[i];
                if (i == 2)
                {
                    item.SetAsBestOffer();
                }
                cards++;
            }

            for (int i = 0; i < premiumChests.Length; i++)
            {
                bool available = i == 0;
                var item = Instantiate(!available ? _lootboxItemPrefab : _freeLootboxItemPrefab, _lootboxContainer, false);
                item.gameObject.SetActive(true);
                // First throws if no chest definition has the tag.
                item.Def = _definitions.ChestDefs.First(d => d.Tag == premiumChests[i]);
                item.UpdatePrice(i);
            }

            // Includes inactive buttons, so buttons on hidden tabs also get the click sound.
            var allButtons = GetComponentsInChildren<Button>(true);
            foreach (var button in allButtons)
            {
                button.onClick.AddListener(() => { MasterAudio.PlaySound("UiClick"); });
            }

            // Set before ShowTab and UpdateFreeStuff so that UpdateFreeStuff gets past its early
            // return and updates the highlights.
            _isInitialized = true;
            ShowTab(_currentTab);
            UpdateFreeStuff(FreeStuffModule.CooldownTypes.Daily);
        }

        void Update()
        {
            if (_purchaser != null && _purchaser.IsInitialized())
            {
                // Gold title when no subscription is active, white otherwise.
                _shopTitle.color = _purchaser.IsAnySubscriptionActive() ? Color.white : _noPremColor;
            }

            // The shared cache builder is cleared first because other code also writes into it.
            StringCache.builder.Length = 0;
            StringCache.builder.Append(_localizationData.Get("next_deal_timer"));
            StringCache.ConcatTime(_tokenShopModule.RemainingTime(_sharedTime.Now), _localizationData);

            _tokenShopTimer.SetText(StringCache.builder);

            // Checked every frame, so a new rotation is requested as soon as the timer runs out
            // while the screen is open.
            if (_tokenShopModule.CanRefresh(_sharedTime.Now))
            {
                SharedLogicCommand.TokenShopModule.RefreshShop();
            }
        }

        void OnDisable()
        {
            if(_balloonHint != null)
            {
                _balloonHint.HideBalloonHint();
            }

            _moneyModule.OnOutOfMoney.Unsubscribe(OnOutOfMoney);
            _freeStuffModule.OnAdsStuffClaimed.Unsubscribe(UpdateFreeStuff);
        }
        
        /// <summary>
        /// For a soft-money shortage, offers to convert crystals to cover the shortfall and then
        /// repeats the purchase of the deal with that item id. For a hard-money shortage, sends the
        /// player to the crystal shop and tags the visit for statistics.
        /// </summary>
        void OnOutOfMoney(string itemId, MoneyType moneyType, int shortage)
        {
            if (moneyType == MoneyType.SoftMoney)
            {
                _dialogUtils.ConvertHardToSoft(shortage, () =>
                {
                    RetryItemPurchase(itemId);
                });
            }
            else if (moneyType == MoneyType.HardMoney)
            {
                _dialogUtils.GoToPremiumShop();
                CameFrom = "NotEnoughCrystals";
            }
        }

        void RetryItemPurchase(string itemId)
        {
            // Only token deal cards are searched. The first match repeats its Buy, which asks for
            // confirmation again.
            for (int i = 0; i < _tokenShopItems.Count; i++)
            {
                if(_tokenShopItems[i].itemId == itemId)
                {
                    _tokenShopItems[i].Buy();                            
                    break;
                }
            }
        }

        /// <summary>
        /// Each tab switch sets _currentTab before UpdateFreeStuff so the particles follow the tab
        /// now shown.
        /// </summary>
        public void ShowTokenShopScreen()
        {
            ShowTab(tabs[0]);
            _currentTab = 0;
            
            UpdateFreeStuff(FreeStuffModule.CooldownTypes.Weekly);
        }

        public void ShowChestsScreen()
        {
            ShowTab(tabs[1]);
            _currentTab = 1;

            UpdateFreeStuff(FreeStuffModule.CooldownTypes.Daily);            
        }

        public void ShowCrystalsScreen()
        {
            ShowTab(tabs[2]);
            _currentTab = 2;

            UpdateFreeStuff(FreeStuffModule.CooldownTypes.Weekly);
        }

        public void ShowPremiumScreen()
        {
            ShowTab(tabs[3]);
            _currentTab = 3;

            UpdateFreeStuff(FreeStuffModule.CooldownTypes.Weekly);
        }

        private void OnDestroy ()
        {
            _freeStuffModule.OnAdsStuffClaimed.Unsubscribe(UpdateFreeStuff);
        }

	    public void OnPointerDown(PointerEventData eventData)
	    {
		    GameObject raycastResultGameObject = eventData.pointerCurrentRaycast.gameObject;
            string balloonHintType = string.Empty;

            // The hint type comes from the hit object's lowercased name, and the checks run in
            // order, so a name containing both "crate" and "real" counts as crate. Any other hit
            // hides the current hint.
            if (raycastResultGameObject.name.ToLower().Contains("crate"))
            {
                balloonHintType = "crate";
            }
            else if (raycastResultGameObject.name.ToLower().Contains("ingame"))
            {
                balloonHintType = "ingame";
            }
            else if (raycastResultGameObject.name.ToLower().Contains("real"))
            {
                balloonHintType = "real";
            }
            else
            {
                if (_balloonHint != null)
                {
                    _balloonHint.HideBalloonHint();
                }
                return;
            }

            // Reference kept so that later refreshes and OnDisable can hide this hint.
            _balloonHint = _gui.Show<BalloonHint>(GuiScreenType.WindowHintBalloon);
            _balloonHint.ShowBalloonHint(eventData, balloonHintType);
	    }
	}
}
