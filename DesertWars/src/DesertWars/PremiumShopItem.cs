/*
 * Shows one premium subscription pack: its length with a localized day word, its store price and a
 * bonus-days label. The border changes to a higher rarity colour when this pack is the active
 * subscription. Buying is allowed only while no subscription is active. Clicking the active pack
 * does nothing, and clicking any other pack shows a message box instead.
 */
using DarkTonic.MasterAudio;
using DraviBex.Localization;
using DraviBex.UI;
using UnityDI;
using UnityEngine.Purchasing;

namespace DesertWars
{
    using DraviBex.SharedLogic.Modules;
    using DraviBex.Utils;
    using System;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class PremiumShopItem : PremiumShopItemBase
    {
        [Dependency] private Gui _gui;

        [SerializeField] private TextMeshProUGUI _freeLabel;
        [SerializeField] private Image _border;

        private PremiumPackDef _def;

        protected override void Awake()
        {
            // The base fills the [Dependency] fields from the shared container and wires the
            // refresh hooks, the best-offer badge and the click sounds.
            base.Awake();
        }

        public PremiumPackDef Def
        {
            set
            {
                // The price is set before the view.
                _def = value;
                UpdatePrice();
                UpdateView();
            }
        }

        protected override void UpdateView()
        {
            if (_def == null)
                return;

            StringCache.builder.Length = 0;
            // The literal "+3 " comes first, then the localized n_free template filled with the
            // genitive day word.
            StringCache.builder.Append("+3 ");
            StringCache.builder.ConcatFormat(Locale.Get("n_free"), Locale.Get("day_genetiv"));
            _freeLabel.SetText(StringCache.builder);

            // A Duration of 1 uses the nominative day word and any other value the plural, so 7
            // renders 7, the plural word, and a PREMIUM line below.
            var day = _def.Duration != 1 ? Locale.Get("day_plural") : (Locale.Get("day_nominativ"));
            Name.text = string.Format("{0} {1} <br><size=28><color=#FCCA4AFF>PREMIUM</color></size>", _def.Duration, day);
            Icon.sprite = _spritesDatabase.GetSprite(_def.Icon);
            // The border defaults to the colour of rarity 0 and switches to rarity 3 below when
            // this pack's id matches the active subscription.
            _border.color = _rarity.GetRarity(0).Color;

            SubscriptionInfo subscription = _purchaser.GetActiveSubscriptionInfo();
            if (!(subscription is null))
            {
                if (subscription.getProductId() == _def.Id)
                {
                    _border.color = _rarity.GetRarity(3).Color;
                }
            }
        }

        protected override void UpdatePrice()
        {
            if (_def == null || Price == null)
                return;

            // Requires the price string to have a space-separated second part, such as "4.99 USD".
            var split = _purchaser.GetPriceString(_def.Id, 1).Split(" ".ToCharArray());
            Price.text = string.Format("<color=#74E3E8FF>{0}</color> {1}", split[0], split[1]);
        }

        public override void OnClickBuy()
        {
            // The hint is hidden before the clickable check, so it closes even on a non-clickable
            // item.
            BalloonHint balloonHint = _gui.Get<BalloonHint>();
            if (balloonHint != null)
                balloonHint.HideBalloonHint();

            if (!_clickable)
                return;

            if (Price == null)
                return;

            SubscriptionInfo subscription = _purchaser.GetActiveSubscriptionInfo();
            if (!(subscription is null))
            {
                if (subscription.getProductId() == _def.Id)
                    return;

                GenericMessageBoxDef msg = new GenericMessageBoxDef();
                msg.Description = Locale.Get("subscription_change_error");
                msg.ButtonALabel = "OK";
                GenericMessageBoxScreen.Show(msg);
            }
            else
            {
                _purchaser.BuyProductID(_def.Id);
            }
        }
    }
}
