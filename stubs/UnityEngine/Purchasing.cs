/*
 * Stand-in for Unity IAP's catalog and configuration types (ProductCatalog, ConfigurationBuilder,
 * IDs, PayoutDefinition) and its Obfuscator: only the members the project calls. The store itself
 * is not rebuilt. Obfuscator decodes nothing: it hands back no bytes, so the *Tangle data stays
 * hidden.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    /// <summary>A product's id in each store, by store name.</summary>
    public class IDs : Dictionary<string, string>
    {
        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores)
                this[store] = id;
        }
    }

    public class PayoutDefinition
    {
        public string typeString { get; }
        public string subtype { get; }
        public double quantity { get; }
        public string data { get; }

        public PayoutDefinition(string typeString, string subtype, double quantity, string data)
        {
            this.typeString = typeString;
            this.subtype = subtype;
            this.quantity = quantity;
            this.data = data;
        }
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
        public IDs storeSpecificIds;
        public PayoutDefinition[] payouts;
    }

    public class ConfigurationBuilder
    {
        public readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs, PayoutDefinition[] payouts)
        {
            products.Add(new ProductDefinition { id = id, type = type, storeSpecificIds = storeIDs, payouts = payouts });
            return this;
        }
    }

    public class StoreID
    {
        public string store;
        public string id;
    }

    public class ProductCatalogPayout
    {
        public string typeString;
        public string subtype;
        public double quantity;
        public string data;
    }

    public class ProductCatalogItem
    {
        public string id;
        public ProductType type;
        public List<StoreID> allStoreIDs = new List<StoreID>();
        public List<ProductCatalogPayout> Payouts = new List<ProductCatalogPayout>();
    }

    /// <summary>The products edited for the stores, read from the IAPProductCatalog resource.</summary>
    public class ProductCatalog
    {
        public List<ProductCatalogItem> products = new List<ProductCatalogItem>();

        public IEnumerable<ProductCatalogItem> allValidProducts => products.Where(p => !string.IsNullOrEmpty(p.id));

        public static ProductCatalog LoadDefaultCatalog()
        {
            var asset = Resources.Load<TextAsset>("IAPProductCatalog");
            return asset == null ? new ProductCatalog() : JsonConvert.DeserializeObject<ProductCatalog>(asset.text);
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public static class Obfuscator
    {
        public static byte[] DeObfuscate(byte[] data, int[] order, int key)
        {
            return new byte[0];
        }
    }
}

namespace UnityEngine.Purchasing
{
    /// <summary>A store product. The store is not reachable here: it has no price and no receipt.</summary>
    public class Product
    {
        public ProductDefinition definition;
        public decimal localizedPrice;
        public string isoCurrencyCode = "";
        public bool hasReceipt;
    }

    public class SubscriptionInfo
    {
        private readonly string _productId;
        public SubscriptionInfo(string productId) { _productId = productId; }
        public string getProductId() { return _productId; }
    }

    /// <summary>
    /// Stand-in for the app store's billing behind Unity IAP: it lists the configured products
    /// and answers every purchase as not paid, so no purchase completes.
    /// </summary>
    public class StoreController
    {
        public Product[] all { get; private set; } = new Product[0];

        /// <summary>Told of each purchase the store completes: the product's id and its receipt.</summary>
        public event System.Action<string, string> PurchaseCompleted;

        public void Initialize(ConfigurationBuilder builder)
        {
            all = builder.products.Select(p => new Product { definition = p }).ToArray();
        }

        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }

        public virtual bool InitiatePurchase(string id) { return false; }

        /// <summary>A paid purchase: the product holds its receipt and the listener is told.</summary>
        protected void Complete(string id, string receipt)
        {
            WithID(id).hasReceipt = true;
            PurchaseCompleted?.Invoke(id, receipt);
        }
    }
}
