// Stand-in for Unity IAP (UnityEngine.Purchasing; UnityEngine.Purchasing.Security is imported with
// nothing used). There is no store: UnityPurchasing.Initialize lists the configured products (with
// the editor fake store's metadata: "$0.01", USD) and calls OnInitialized at once; every purchase
// fails as unpaid (OnPurchaseFailed with PaymentDeclined).
// Test hook: UnityPurchasing.PayNextPurchaseForTest() makes the next InitiatePurchase succeed once:
// the listener's ProcessPurchase gets the product with a transaction id and a receipt of the form
// {"Store":"StandIn","TransactionID":..,"Payload":{"json":{"purchaseToken":..}}}. Only a test may
// call it; nothing in the game or the host does. The store keeps a record of the purchases it was
// paid for (purchase token → product id), which the game server stand-in asks in place of the
// store's receipt-checking API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public static class GooglePlay { public const string Name = "GooglePlay"; }
    public static class MacAppStore { public const string Name = "MacAppStore"; }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> ids = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (string s in stores) ids[s] = id; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return ids.GetEnumerator(); }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; } = "$0.01";
        public decimal localizedPrice { get; internal set; } = 0.01m;
        public string isoCurrencyCode { get; internal set; } = "USD";
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; } = new ProductMetadata();
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        public Product[] all { get; internal set; }
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IExtensionProvider { }
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public static class UnityPurchasing
    {
        static bool payNext;
        static int transactions;
        static readonly Dictionary<string, string> paid = new Dictionary<string, string>();

        /// <summary>The store's record: the product paid for with this purchase token, or null.</summary>
        public static string ProductPaidWith(string purchaseToken)
        {
            return purchaseToken != null && paid.TryGetValue(purchaseToken, out string product) ? product : null;
        }

        /// <summary>Test hook (see the file header): the next purchase is paid.</summary>
        public static void PayNextPurchaseForTest() { payNext = true; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store
            {
                listener = listener,
                products = new ProductCollection { all = builder.products.Select(d => new Product { definition = d }).ToArray() }
            };
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider
        {
            internal IStoreListener listener;
            public ProductCollection products { get; internal set; }

            public void InitiatePurchase(string productId)
            {
                Product p = products.WithID(productId);
                if (p == null) { listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable); return; }
                if (!payNext)
                {
                    Debug.Log("Unity IAP (stand-in): purchase of " + productId + " not paid");
                    listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                payNext = false;
                string id = "standin-" + (++transactions);
                paid["token-" + id] = productId;
                var bought = new Product
                {
                    definition = p.definition, metadata = p.metadata, transactionID = id,
                    receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + id + "\",\"Payload\":{\"json\":{\"purchaseToken\":\"token-" + id + "\"}}}"
                };
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = bought });
            }
        }
    }
}

namespace UnityEngine.Purchasing.Security { }
