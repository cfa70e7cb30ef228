// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that answers "unpaid". UnityPurchasing.Initialize
// takes the products that the ConfigurationBuilder lists and reports OnInitialized (OnInitializeFailed with
// NoProductsAvailable when none were listed); the store knows no prices, so every product's
// localizedPriceString is empty. InitiatePurchase always ends in OnPurchaseFailed (PaymentDeclined) and Apple
// restore reports false: nothing here ever calls ProcessPurchase. Like a real store, the store answers on a
// later frame (EngineLoop.Step), from a hidden GameObject "UnityPurchasing". Product and PurchaseEventArgs
// have public constructors so that a test's own code can build the event that a paid purchase would deliver.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }

        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }

        public string localizedPriceString { get; private set; }
    }

    public class Product
    {
        public Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }

        public ProductDefinition definition { get; private set; }

        public ProductMetadata metadata { get; private set; }
    }

    public class ProductCollection
    {
        readonly Product[] products;

        internal ProductCollection(Product[] products)
        {
            this.products = products;
        }

        public Product[] all
        {
            get { return products; }
        }

        public Product WithID(string id)
        {
            return Array.Find(products, p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension
    {
    }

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
        StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Product[] products = builder.products.ConvertAll(d => new Product(d, new ProductMetadata(string.Empty))).ToArray();
            StandInStore store = new StandInStore(listener, new ProductCollection(products));
            if (products.Length == 0)
            {
                StandInStore.Later(() => listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable));
            }
            else
            {
                StandInStore.Later(() => listener.OnInitialized(store, store));
            }
        }
    }

    // The store behind the controller and its extensions: it takes no payment.
    internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;
        readonly ProductCollection productCollection;

        internal StandInStore(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            productCollection = products;
        }

        public ProductCollection products
        {
            get { return productCollection; }
        }

        public void InitiatePurchase(string productId)
        {
            Product product = productCollection.WithID(productId);
            Debug.Log("[Purchasing] Purchase of '" + productId + "' declined: the stand-in store takes no payment");
            Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T ? (T)(object)this : default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            Later(() => callback(false));
        }

        // Runs the answer on the next frame, from the hidden "UnityPurchasing" object (made again if a reset
        // destroyed it).
        static StoreAnswers answers;

        internal static void Later(Action answer)
        {
            if (answers == null)
            {
                answers = new GameObject("UnityPurchasing").AddComponent<StoreAnswers>();
            }
            answers.queue.Add(answer);
        }
    }

    internal class StoreAnswers : MonoBehaviour
    {
        internal readonly List<Action> queue = new List<Action>();

        void Update()
        {
            Action[] due = queue.ToArray();
            queue.Clear();
            foreach (Action answer in due)
            {
                answer();
            }
        }
    }
}
