/*
 * Copies each valid product of an editor-built catalog into a Unity IAP ConfigurationBuilder,
 * along with its per-store IDs and its payouts.
 */
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Helper to build IAP ConfigurationBuilders from project product catalogs
    /// generated in the editor.
    /// </summary>
    public static class IAPConfigurationHelper
    {
        /// <summary>
        /// Adds all products in this catalog to the provided ConfigurationBuilder.
        /// </summary>
        /// <param name="catalog">The ProductCatalog to process into the ConfigurationBuilder.</param>
        /// <param name="builder">The ConfigurationBuilder to accept the processed catalog.</param>
        public static void PopulateConfigurationBuilder(ref ConfigurationBuilder builder, ProductCatalog catalog)
        {
            foreach (var product in catalog.allValidProducts)
            {
                // Stays null when the product lists no store IDs, and null is then passed to
                // AddProduct.
                IDs ids = null;
                if (product.allStoreIDs.Count > 0)
                {
                    ids = new IDs();
                    foreach (var storeID in product.allStoreIDs)
                    {
                        // Each entry maps its own id to the single store it names.
                        ids.Add(storeID.id, storeID.store);
                    }
                }

                // Payout fields are copied as they are; a product without payouts gets an empty
                // array.
                var payoutDefinitions = new List<PayoutDefinition>();
                foreach (var payout in product.Payouts)
                {
                    payoutDefinitions.Add(new PayoutDefinition(payout.typeString, payout.subtype, payout.quantity, payout.data));
                }
                // Called once per product, in catalog order.
                builder.AddProduct(product.id, product.type, ids, payoutDefinitions.ToArray());
            }
        }
    }
}
