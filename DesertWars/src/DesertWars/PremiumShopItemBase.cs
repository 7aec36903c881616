/*
 * Shared base for premium shop entries: it injects the services, wires the refresh hooks and
 * offers a particle highlight. Awake subscribes the virtual UpdatePrice to the purchaser's
 * products-loaded event and UpdateView to locale changes. OnDestroy removes both subscriptions.
 * Subclasses fill in those hooks and OnClickBuy.
 */
using DarkTonic.MasterAudio;
using DraviBex.Localization;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace DesertWars
{
    public class PremiumShopItemBase : MonoBehaviour
    {
        [Dependency]
        protected DesertWarsPurchaser _purchaser;
        [Dependency]
        protected PremiumModule _premiumModule;
        [Dependency]
        protected SpritesDatabase _spritesDatabase;
        [Dependency]
        protected LocalizationData Locale;
        [Dependency]
        protected Rarity _rarity;

        [SerializeField]
        protected TextMeshProUGUI Name;
        [SerializeField]
        protected TextMeshProUGUI Price;
        [SerializeField]
        protected Image Icon;
        [SerializeField]
        protected GameObject _bestOffer;
        /// <summary>
        /// When false, the subclasses' click handlers return early.
        /// </summary>
        [SerializeField]
        protected bool _clickable = true;
        [SerializeField]
        private ParticleSystem[] _particles;
        [SerializeField]
        protected GameObject _freeStuffFrame;

        /// <summary>
        /// Set by subclasses when the entry is a free claim rather than a purchase.
        /// </summary>
        public bool IsFree = false;

        protected virtual void Awake()
        {
            // Injection must happen before _purchaser and Locale are subscribed to below.
            ContainerHolder.Container.BuildUp(this);
            _purchaser.OnProductsLoaded += UpdatePrice;
            Locale.OnChangeLocale += UpdateView;
            _bestOffer.SetActive(false);

            // The true argument includes inactive children, so buttons that are hidden at start
            // also play the click sound.
            var buttons = gameObject.GetComponentsInChildren<Button>(true);
            foreach (var button in buttons)
                button.onClick.AddListener(() => MasterAudio.PlaySound("UiClick"));
        }

        void OnDestroy()
        {
            _purchaser.OnProductsLoaded -= UpdatePrice;
            Locale.OnChangeLocale -= UpdateView;
        }

        /// <summary>
        /// Empty hooks that subclasses override to render the price and the name and icon.
        /// </summary>
        protected virtual void UpdatePrice()
        {
        }

        protected virtual void UpdateView()
        {
        }

        public virtual void OnClickBuy()
        {
        }

        public void SetAsBestOffer()
        {
            _bestOffer.SetActive(true);
        }

        /// <summary>
        /// The free-stuff frame is optional and null-checked; every entry in _particles must be
        /// assigned.
        /// </summary>
        public void ShowParticles()
        {
            if (_freeStuffFrame != null)
            {
                _freeStuffFrame.SetActiveFast(true);
            }

            foreach (var p in _particles)
            {
                // The object is activated before Play, because a particle system on an inactive
                // object does not emit.
                p.gameObject.SetActiveFast(true);
                p.Play();
            }
        }

        public void HideParticles()
        {
            if (_freeStuffFrame != null)
            {
                _freeStuffFrame.SetActiveFast(false);
            }

            foreach (var p in _particles)
            {
                // Emission stops before the object is deactivated, reversing the order used in
                // ShowParticles.
                p.Stop();
                p.gameObject.SetActiveFast(false);
            }
        }
    }
}
