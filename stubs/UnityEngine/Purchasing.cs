// Plain stand-in of the Unity IAP store API (UnityEngine.Purchasing) that Purchaser uses. There is no
// app store here: Initialize lists the configured products as purchasable and answers the listener
// at once; a purchase is never paid (OnPurchaseFailed with PaymentDeclined); confirming a pending
// purchase only logs it. The other Purchasing types live in Misc.cs.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
    }

    public enum PurchaseProcessingResult
    {
        Pending,
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable,
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product { definition = new ProductDefinition { id = id }, availableToPurchase = true });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            StoreController controller = new StoreController(listener);
            controller.products.all.AddRange(builder.products);
            // Called at once here; Unity IAP answers the listener later, from the store.
            listener.OnInitialized(controller, controller);
        }
    }

    class StoreController : IStoreController, IExtensionProvider
    {
        private IStoreListener mListener;
        private ProductCollection mProducts = new ProductCollection();

        public StoreController(IStoreListener listener)
        {
            mListener = listener;
        }

        public ProductCollection products
        {
            get { return mProducts; }
        }

        public void InitiatePurchase(Product product)
        {
            // Always fails with PaymentDeclined here; Unity IAP hands the purchase to the store.
            mListener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public void ConfirmPendingPurchase(Product product)
        {
            Debug.Log("ConfirmPendingPurchase: " + product.definition.id);
        }
    }
}
