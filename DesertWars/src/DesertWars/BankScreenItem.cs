/*
 * One purchasable card in the currency shop. Setting Def fills in its name key, icons and price,
 * and the price is refreshed again whenever the Purchaser reports that store products have loaded.
 * A pointer click anywhere on the card, or a call to OnClickBuy, buys the card's product through
 * Purchaser.
 */
using DraviBex.Localization;
using DraviBex.PremiumShop;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using DesertWars;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DesertWars
{


    public class BankScreenItem : MonoBehaviour, IPointerClickHandler
    {

        [Dependency]
        private Purchaser _purchaser;

        [Dependency]
        private SpritesDatabase _spritesDatabase;


        [SerializeField]
        private LocalizeText Name;

        [SerializeField]
        private Text Price;

        [SerializeField]
        private Image Icon;

        [SerializeField]
        private Image CurrencyIcon;

        [SerializeField]
        private Sprite CurrencyIngame;

        [SerializeField]
        private Sprite CurrencyReal;



        public void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            // Subscribed in Awake and removed in OnDestroy, so a destroyed card is not left as a
            // subscriber that would receive price updates.
            _purchaser.OnProductsLoaded += UpdatePrice;
        }

        public void OnDestroy()
        {
            _purchaser.OnProductsLoaded -= UpdatePrice;
        }

        private BankCardsDef _def;

        private void UpdatePrice()
        {
            // Products can finish loading before Def is assigned. In that case the setter fills in
            // the price later.
            if (_def == null)
                return;
            // The store price text for the card's product id.
            Price.text = _purchaser.GetPriceString(_def.Id, 1);
        }

        public BankCardsDef Def
        {
            get { return _def; }
            set
            {
                _def = value;
                Name.Key = _def.Name;
                Icon.sprite = _spritesDatabase.GetSprite(_def.Icon);
                // Only MoneyType.Real gets the real-money icon. Any other money type shows the
                // in-game one.
                CurrencyIcon.sprite = _def.MoneyType != MoneyType.Real ? CurrencyIngame : CurrencyReal;
                UpdatePrice();
            }
        }

        public void OnClickBuy()
        {
            _purchaser.BuyProductID(_def.Id);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            OnClickBuy();
        }
    }

}
