// Stand-in for Unity Purchasing and the app store behind it (billing, not rebuilt): only what
// Purchaser calls. The store answers unpaid: a purchase fails as not paid and a restore finds
// nothing. Only a test's own call to MarkPaidForTest makes a product paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> products = new List<string>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static readonly HashSet<string> paid = new HashSet<string>();

        /// <summary>For tests only: the store takes this product as paid from now on.</summary>
        public static void MarkPaidForTest(string productId) => paid.Add(productId);

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, products = builder.products };
            // Unity Purchasing reports initialization later and asynchronously; this stub calls
            // OnInitialized before Initialize returns.
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            internal IStoreListener listener;
            internal List<string> products;

            static Product ProductOf(string id) => new Product { definition = new ProductDefinition { id = id } };

            public void InitiatePurchase(string productId)
            {
                Console.WriteLine("store: purchase of " + productId);
                // A product not added to the builder also fails here as PaymentDeclined, where
                // Unity Purchasing reports it as unavailable.
                if (products.Contains(productId) && paid.Contains(productId))
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = ProductOf(productId) });
                else
                    listener.OnPurchaseFailed(ProductOf(productId), PurchaseFailureReason.PaymentDeclined);
            }

            public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

            public void RestoreTransactions(Action<bool> callback)
            {
                Console.WriteLine("store: restoring purchases");
                foreach (string id in products)
                    if (paid.Contains(id)) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = ProductOf(id) });
                callback(true);
            }
        }
    }
}
