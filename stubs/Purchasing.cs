/*
 * Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service. Initialize hands the
 * listener a store controller that holds the products given to the ConfigurationBuilder. The
 * store behind StandardPurchasingModule answers every purchase unpaid; the Apple extension's
 * restore reports success with nothing restored. A test may hand the module a store of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ProductUnavailable,
        UserCancelled,
        PaymentDeclined,
        Unknown
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.FirstOrDefault(product => product.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public IStore Store { get; set; } = new UnpaidStore();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal IPurchasingModule module;
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            // Modules after the first are ignored in this stub, while Unity IAP's builder uses
            // every module it is given.
            return new ConfigurationBuilder { module = first };
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new StoreController(listener, builder);
            // Initialization answers at once, on the caller's stack, and always through
            // OnInitialized. Unity IAP initializes asynchronously and may call OnInitializeFailed
            // instead, which this stub never does.
            listener.OnInitialized(controller, controller);
        }
    }

    internal class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private readonly IStoreListener listener;
        private readonly IStore store;

        internal StoreController(IStoreListener listener, ConfigurationBuilder builder)
        {
            this.listener = listener;
            store = builder.module.Store;
            products = builder.products;
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(Product product)
        {
            store.Purchase(product, listener);
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            Debug.Log("Store: restore finished, nothing to restore");
            callback(true);
        }

        /// <summary>
        /// The callback is dropped, so no deferred purchase is ever reported here. Unity IAP's
        /// Apple extension keeps it and calls it when a purchase is deferred, as with Ask to Buy.
        /// </summary>
        public void RegisterPurchaseDeferredListener(Action<Product> callback)
        {
        }
    }

    /// <summary>The store behind StandardPurchasingModule: no purchase is ever paid.</summary>
    internal class UnpaidStore : IStore
    {
        public void Purchase(Product product, IStoreListener listener)
        {
            Debug.Log("Store: purchase of " + product.definition.id + " not paid");
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
        IStore Store { get; }
    }

    /// <summary>Answers a purchase by calling the listener back.</summary>
    public interface IStore
    {
        void Purchase(Product product, IStoreListener listener);
    }
}
