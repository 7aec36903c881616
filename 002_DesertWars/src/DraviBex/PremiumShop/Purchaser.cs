using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

namespace DraviBex.PremiumShop
{
    /// <summary>
    /// The in-app purchases: Init configures the store with the products of the catalog and tells
    /// OnProductsLoaded; prices, purchases and subscriptions are asked of the store.
    /// </summary>
    public class Purchaser
    {
        private StoreController _store;

        public event Action OnProductsLoaded;

        public void Init()
        {
            var builder = new ConfigurationBuilder();
            IAPConfigurationHelper.PopulateConfigurationBuilder(ref builder, ProductCatalog.LoadDefaultCatalog());
            _store = new StoreController(builder);
            OnProductsLoaded?.Invoke();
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
