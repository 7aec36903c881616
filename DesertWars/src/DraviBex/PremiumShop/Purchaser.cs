using System;
using System.Globalization;
using System.Linq;
using DraviBex.SharedLogicClient;
using Newtonsoft.Json;
using UnityDI;
using UnityEngine;
using UnityEngine.Purchasing;

namespace DraviBex.PremiumShop
{
    /// <summary>
    /// The in-app purchases: Init configures the store with the products of the catalog and tells
    /// OnProductsLoaded; prices, purchases and subscriptions are asked of the store, and a purchase
    /// the store completes is claimed from the premium shop module with the store's receipt.
    /// </summary>
    public class Purchaser
    {
        private StoreController _store;

        public event Action OnProductsLoaded;

        public void Init()
        {
            var builder = new ConfigurationBuilder();
            IAPConfigurationHelper.PopulateConfigurationBuilder(ref builder, ProductCatalog.LoadDefaultCatalog());
            _store = ContainerHolder.Container.Resolve<StoreController>();
            _store.PurchaseCompleted += OnPurchaseCompleted;
            _store.Initialize(builder);
            OnProductsLoaded?.Invoke();
        }

        private void OnPurchaseCompleted(string productId, string receipt)
        {
            SharedLogicCommand.PremiumShopModule.ClaimItem(productId, JsonConvert.DeserializeObject<S.UnityPurchaseReceipt>(receipt));
        }

        public bool IsInitialized()
        {
            return _store != null;
        }

        /// <summary>The store price of count products, with its currency after a space.</summary>
        public string GetPriceString(string productId, int count)
        {
            var product = _store?.WithID(productId);
            return product == null
                ? string.Empty
                : string.Format(CultureInfo.InvariantCulture, "{0} {1}", product.localizedPrice * count, product.isoCurrencyCode);
        }

        public void BuyProductID(string productId)
        {
            if (!IsInitialized() || _store.WithID(productId) == null)
            {
                Debug.LogError("BuyProductID: not initialized or unknown product " + productId);
                return;
            }
            if (!_store.InitiatePurchase(productId))
                Debug.Log("Purchase failed: " + productId);
        }

        public SubscriptionInfo GetActiveSubscriptionInfo()
        {
            var product = _store?.all.FirstOrDefault(p => p.definition.type == ProductType.Subscription && p.hasReceipt);
            return product == null ? null : new SubscriptionInfo(product.definition.id);
        }

        public bool IsAnySubscriptionActive()
        {
            return GetActiveSubscriptionInfo() != null;
        }
    }
}
