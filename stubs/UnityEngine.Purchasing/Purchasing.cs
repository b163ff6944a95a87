// Stand-in for Unity IAP (UnityEngine.Purchasing), only what the game's Purchaser calls. It is a billing
// stand-in: every purchase and restore answers unpaid, nothing bought and nothing owned. Only a test's own
// call to StandInBilling.PayForTest makes the store take payment for the products it names.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { PurchasingUnavailable }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class Product
    {
        public ProductDefinition definition;
        /// <summary>
        /// Every product reports itself available, whereas Unity IAP takes availability from the
        /// store's product data.
        /// </summary>
        public bool availableToPurchase => true;
    }

    public class ProductCollection
    {
        internal List<Product> all;
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();
        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
            return this;
        }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IGooglePlayStoreExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, builder.products);
            // OnInitialized is called at once, inside Initialize, and OnInitializeFailed never is;
            // Unity IAP finishes initialization asynchronously and can fail.
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>The account of the stand-in store: it has paid for nothing unless a test says so.</summary>
    public static class StandInBilling
    {
        internal static readonly HashSet<string> paid = new HashSet<string>();
        public static void PayForTest(params string[] productIds) => paid.UnionWith(productIds);
    }

    class Store : IStoreController, IExtensionProvider, IGooglePlayStoreExtensions
    {
        readonly IStoreListener listener;
        public ProductCollection products { get; }

        public Store(IStoreListener listener, List<Product> all)
        {
            this.listener = listener;
            products = new ProductCollection { all = all };
        }

        public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

        public void InitiatePurchase(Product product)
        {
            bool paid = StandInBilling.paid.Contains(product.definition.id);
            Debug.Log("Store: purchase of " + product.definition.id + (paid ? " paid" : " not paid"));
            // The result ProcessPurchase returns is ignored, so a Pending purchase is never held
            // for later confirmation as Unity IAP would hold it.
            if (paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            Product[] owned = products.all.Where(p => p.definition.type == ProductType.NonConsumable && StandInBilling.paid.Contains(p.definition.id)).ToArray();
            Debug.Log("Store: restore finds " + owned.Length + " owned");
            foreach (Product p in owned) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
            callback(true);
        }
    }
}
