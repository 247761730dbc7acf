// Stands in for Unity IAP's UnityPurchasing and the store behind it. No store is reached from
// here: initialisation succeeds with the configured products, and every purchase is answered as
// cancelled by the player, so nothing is delivered. Only a test's own AnswerNextPurchasePaid call
// makes the next purchase come back paid. Answers arrive on a later frame, as from a real store.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public static class UnityPurchasing
    {
        static string sPaidReceipt, sPaidTransaction;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener);
            foreach (ProductDefinition def in builder.products)
                store.products.all.Add(new Product { definition = def, metadata = new ProductMetadata { localizedTitle = def.id } });
            StoreAnswers.Later(() => listener.OnInitialized(store, store));
        }

        // For tests only: the next purchase is answered paid, with this receipt.
        public static void AnswerNextPurchasePaid(string receipt, string transactionID)
        {
            sPaidReceipt = receipt;
            sPaidTransaction = transactionID;
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener mListener;
            readonly ProductCollection mProducts = new ProductCollection();

            public Store(IStoreListener listener) { mListener = listener; }

            public ProductCollection products { get { return mProducts; } }

            public void InitiatePurchase(Product product)
            {
                string receipt = sPaidReceipt, transaction = sPaidTransaction;
                sPaidReceipt = sPaidTransaction = null;
                if (receipt == null)
                {
                    StoreAnswers.Later(() => mListener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled));
                    return;
                }
                product.receipt = receipt;
                product.transactionID = transaction;
                StoreAnswers.Later(() => mListener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product }));
            }

            // The store forgets the finished transaction.
            public void ConfirmPendingPurchase(Product product)
            {
                product.receipt = null;
                product.transactionID = null;
            }

            public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

            // Nothing was ever bought here, so restoring finds nothing and succeeds.
            public void RestoreTransactions(Action<bool> callback) { StoreAnswers.Later(() => callback(true)); }

            // No purchase is ever deferred here (that needs a parent's approval on a device).
            public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
        }
    }

    // Delivers the store's answers on the next frame.
    class StoreAnswers : MonoBehaviour
    {
        static StoreAnswers sInstance;
        readonly List<Action> mPending = new List<Action>();

        public static void Later(Action answer)
        {
            if (sInstance == null)
            {
                GameObject go = new GameObject("IAPUtil");
                DontDestroyOnLoad(go);
                sInstance = go.AddComponent<StoreAnswers>();
            }
            sInstance.mPending.Add(answer);
        }

        void Update()
        {
            Action[] now = mPending.ToArray();
            mPending.Clear();
            foreach (Action answer in now) answer();
        }
    }
}
