using System;
using UnityEngine;
using UnityEngine.Purchasing;
using GKClient;
using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// iOS/Android IAP产品标识
/// iOS：https://connect.apple.com/
/// Android：https://play.google.com/apps/publish
/// </summary>
public class IPayment : IStoreListener
{
    // Unity Purchasing IAP结账流程状态 
    protected IStoreController controller;
    /// <summary>
    /// Set together with controller in OnInitialized; both must be non-null for the store to count
    /// as ready.
    /// </summary>
    private IExtensionProvider extensions;
    private ConfigurationBuilder builder;
    /// <summary>
    /// True only while UnityPurchasing.Initialize is waiting for a callback; guards against a
    /// second concurrent initialization.
    /// </summary>
    private bool isIAPiniting;

    protected readonly string[] ElvazaProductID = new string[] { "com.elvaza.rok.0.99", "com.elvaza.rok.4.99", "com.elvaza.rok.9.99", "com.elvaza.rok.19.99", "com.elvaza.rok.49.99", "com.elvaza.rok.99.99" };
    /// <summary>
    /// Product ID to iap_id for purchases delivered by the store that are not yet confirmed.
    /// </summary>
    protected Dictionary<string, int> pendingIapDic = new Dictionary<string, int>();

    /// <summary>
    /// 初始化IAP
    /// 应在游戏启动的时候调用，如果iap config有变化，要及时调用重新init IAP
    /// </summary>
    public void InitIAPForLogic()
    {
        // The builder is created only on the first call; later calls reuse the same product list.
        if (builder == null)
        {
            builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            List<string> addedProductIDs = new List<string>();
            foreach (string elvazaProductID in ElvazaProductID)
            {
                string productID = PaymentProxy.Instance.getPrefabProductID(elvazaProductID);
                // Several game IDs can map to the same store product ID; each store ID is added
                // only once.
                if (!addedProductIDs.Contains(productID))
                {
                    ProductType pType = getProductType();
                    if (pType == ProductType.Subscription)
                    {
                        builder.AddProduct(productID, pType, new IDs
                        {
                            { kProductNameAppleSubscription, AppleAppStore.Name },
                            { kProductNameGooglePlaySubscription, GooglePlay.Name }
                        });
                    }
                    else
                    {
                        builder.AddProduct(productID, pType);
                    }
                    addedProductIDs.Add(productID);
                }
            }
            // 各个平台特定的购买流程初始化
            platformConfigurationBuilder(builder);
        }
        // Cleared in both OnInitialized and OnInitializeFailed, so a call after either result
        // initializes again.
        if (!isIAPiniting)
        {
            // Purchasing everything we need to for consumables, non-consumables, and subscriptions.
            UnityPurchasing.Initialize(this, builder);
            isIAPiniting = true;
        }
    }

    /// <summary>
    /// 获取产品信息
    /// </summary>
    public virtual string localizedPriceString(string productID)
    {
        Product product = getProduct(productID);
        if (product != null)
        {
            return product.metadata.localizedPriceString;
        }
        else {
            // Fallback when the store is not ready or does not know the ID: the prefix becomes
            // "$", e.g. with prefix "p." the ID "p.4.99" shows "$4.99".
            return productID.Replace(ProductPrefix, "$");
        }
    }

    /// <summary>
    /// 获取折扣前价格
    /// </summary>
    public virtual string originalPriceString(string productID, float percent)
    {
        Product product = getProduct(productID);
        float price = 0.99f;
        string currency = string.Empty;
        if (product != null)
        {
            currency = Utils.getCurrency(product.metadata.isoCurrencyCode);
            price = (float)product.metadata.localizedPrice;
        }
        else
        {
            currency = "$";
            string productPrice = productID.Replace(ProductPrefix, string.Empty);
            // Fallback reads the price from the ID after the prefix; a remainder that is not a
            // number throws FormatException.
            price = float.Parse(productPrice);
        }
        // percent is a fraction: a price of 4.99 with percent 0.2 gives 5.988, shown as 5.99 under
        // two-decimal cultures.
        float originalPrice = price * (1f + percent);
        return currency + originalPrice.ToString("F");
    }

    public virtual string ProductPrefix { get { return string.Empty; } }

    public virtual void BuyProductID(string productID, int iap_id, GKClient.IapVO iapVO) { }

    public virtual void platformConfigurationBuilder(ConfigurationBuilder builder) { }

    public bool isIAPInitialized()
    {
        return controller != null && extensions != null;
    }

    /// <summary>
    /// IAP工具函数
    /// </summary>
    public ProductType getProductType()
    {
        return ProductType.Consumable;
    }

    public Product getProduct(string productID)
    {
        if (controller != null)
        {
            // WithID returns null for an ID the store does not know.
            return controller.products.WithID(productID);
        }
        return null;
    }

    /// <summary>
    /// 依附于平台的购买流程回调函数 
    /// 初始化 支付成功 支付失败...
    /// </summary>
    protected bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return controller != null && extensions != null;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        GKLog.Printf("$$$ IAP OnInitialized");
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        this.controller = controller;
        this.extensions = extensions;
        isIAPiniting = false;
        // Deferred purchases are only logged; the product then arrives through ProcessPurchase or
        // OnPurchaseFailed.
        var appleExtension = extensions.GetExtension<IAppleExtensions>();
        if (appleExtension != null)
        {
            appleExtension.RegisterPurchaseDeferredListener(OnDeferred);
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("$$$ IAP OnInitializeFailed");
        ToasterProxy.Instance.ShowToaster(error.ToString(), "common_tanhao", 2f);
        // Clearing both references keeps isIAPInitialized false until a later initialization
        // succeeds.
        controller = null;
        extensions = null;
        isIAPiniting = false;
    }

    /// <summary>
    /// 苹果平台不走到这里
    /// </summary>
    public virtual PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        lock (e)
        {
            Debug.Log("$$$ IAP ProcessPurchase begin");
            string productID = e.purchasedProduct.definition.id;
            // Zero means no iap_id was stored for this product, so the default for the product is
            // used.
            int iap_id = PaymentProxy.Instance.getIapIDFromPlayerPrefs(productID);
            if (iap_id == 0)
            {
                iap_id = PaymentProxy.Instance.getDefaultIapID(productID);
            }
            // The first iap_id stays for a product; a repeat delivery of the same product does not
            // overwrite it.
            if (!pendingIapDic.ContainsKey(productID))
            {
                pendingIapDic.Add(productID, iap_id);
            }
            Debug.Log("$$$ IAP ProcessPurchase ProductID:" + productID + ", iapID:" + iap_id);

            // 购买过程中APP bug退出重启，游戏存在此时的iap订单，GKAppDelegate.ProcessPendingTransaction()会再此调用ProcessPurchase。
            // 此处就进行发送订单至公司服务器的通知。公司服务器，检验，并发送至游戏服务器相应金额。
            SendPurchaseRequestToGameServer(e.purchasedProduct, iap_id);
            // Pending keeps the store transaction open until ConfirmPendingPurchase in
            // completePurchase; if the app quits first, the store delivers it again on the next
            // launch.
            return PurchaseProcessingResult.Pending;
        }
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        // The product can be null; the indicator is hidden in every case.
        if (i != null)
        {
            string productID = i.definition.id;
            Debug.Log("$$$ IAP OnPurchaseFailed productID: " + productID);
            if (pendingIapDic.ContainsKey(productID))
            {
                pendingIapDic.Remove(productID);
            }
            // Deletes local data by product ID here, while completePurchase deletes it by iap_id.
            PaymentProxy.Instance.deletePurchasePlayerPrefs(productID);
            ToasterProxy.Instance.ShowToaster(string.Format("Purchase {0} Failed. PurchaseFailureReason: {1}", i.metadata.localizedTitle, p.ToString()), "common_tanhao", 0f);
        }
        // 隐藏提示菊花遮罩
        PaymentProxy.Instance.hideScreenIndicator();
    }

    private void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }

    //send to game server
    public virtual void SendPurchaseRequestToGameServer(Product product, int iap_id)
    {

        Debug.Log("$$$ IAP receipt:" + product.receipt + ",product.transactionID:" + product.transactionID);
        // Both callbacks confirm the purchase, so a failed verification also closes the store
        // transaction and it is not delivered again.
        NetProxy.Instance.OnPayment
            (
                product.receipt,
                iap_id,
                product.transactionID,
                (IapGDS receive) =>
                {
                    purchaseVerifySuccessCallback(product, iap_id, receive);
                },
                (int error_no) =>
                {
                    // 服务器验证订单请求返回之后即可丢弃订单
                    purchaseVerifyfailedCallback(product, iap_id, error_no);
                }
            );
    }

    /// <summary>
    /// 游戏服务器验证订单成功
    /// </summary>
    /// <param name="product"></param>
    /// <param name="iap_id"></param>
    protected void purchaseVerifySuccessCallback(Product product, int iap_id, IapGDS iapGDS)
    {
        IapGDS result = getIapGDS(iap_id, iapGDS);

        string productID = product.definition.id;
        string type = product.definition.type.ToString();
        string price = product.metadata.localizedPrice.ToString();
        string currentcyCode = product.metadata.isoCurrencyCode;
        // Tracking runs before the null check, so a purchase is tracked even when no IapGDS is
        // resolved.
        GKPlatform.Instance.TrackPurchaseEvent(productID, type, price, currentcyCode);

        // 完成订单，Apple、Google平台好问题
        completePurchase(product, iap_id);
        // 隐藏提示菊花遮罩
        PaymentProxy.Instance.hideScreenIndicator();
        if (result != null)
        {
            Debug.Log("$$$ IAP verify success productID: " + productID + ", iapID:" + result.iap_id);
            // 显示购买成功吐司 && 刷新Daily、Weekly、Reminder界面、刷新VIP界面
            var data = new Dictionary<string, object>();
            data["name"] = SELSAVIO.I18N.I18n.T(result.iap_name);
            ToasterProxy.Instance.ShowToaster(SELSAVIO.I18N.I18n.T("toaster.purchase.successfully", data), "common_tanhao", 0f);
            ((INotifier)Facade.Instance).SendNotification(new IAPCompletedNotication("PURCHASE_COMPLETE", result));
        }
    }

    /// <summary>
    /// 游戏服务器验证订单失败
    /// </summary>
    /// <param name="product"></param>
    /// <param name="iap_id"></param>
    /// <param name="error_no"></param>
    protected void purchaseVerifyfailedCallback(Product product, int iap_id, int error_no)
    {
        Debug.Log("$$$ IAP verify failed productID: " + product.definition.id + ", iapID:" + iap_id + ", error_no:" + error_no);
        // Confirms the transaction even on failure.
        completePurchase(product, iap_id);
        PaymentProxy.Instance.hideScreenIndicator();
    }


    /// <summary>
    /// 清除订单数据
    /// </summary>
    /// <param name="product"></param>
    /// <param name="iap_id"></param>
    private void completePurchase(Product product, int iap_id)
    {
        // Relies on controller being set, which OnInitialized ensures before any purchase can be
        // delivered.
        string productID = product.definition.id;
        if (pendingIapDic.ContainsKey(productID))
        {
            pendingIapDic.Remove(productID);
        }
        // 删除本地缓存
        PaymentProxy.Instance.deletePurchasePlayerPrefs(iap_id);
        // We only do one shop pending purchases
        controller.ConfirmPendingPurchase(product);
    }


    /// <summary>
    /// 清除PendingDic中存储的订单
    /// 平台无关：登出游戏时调用
    /// </summary>
    public void ClearPendingIapDic()
    {
        // Only clears the local map; open store transactions stay pending and are delivered again.
        pendingIapDic.Clear();
    }

    public static string kProductIDConsumable = "consumable";
    public static string kProductIDNonConsumable = "nonconsumable";
    public static string kProductIDSubscription = "subscription";

    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    /// <summary>
    /// Always returns Complete, whether or not the ID matched, so the store closes the transaction
    /// at once.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase1(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... a non-consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... a subscription product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Restoring is supported only on iOS and macOS; restored items come back through
    /// ProcessPurchase.
    /// </summary>
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var appleExtensions = extensions.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            appleExtensions.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    /// <summary>
    /// Returns early once both store references are set.
    /// </summary>
    public void InitializePurchasing()
    {
        // If Purchasing has already been set up ...
        if (IsInitialized())
        {
            // ... we are already initialized. In this case, an Initialize shouldn't have happened. We do nothing.
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Add products that will be purchasable and indicate its type.
        builder.AddProduct(kProductIDConsumable, ProductType.Consumable);
        builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);
        // Subscription products only work in the relevant store, the same product will not be available for purchase in any other store
        builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs
        {
            { kProductNameAppleSubscription, AppleAppStore.Name },
            { kProductNameGooglePlaySubscription, GooglePlay.Name },
        });

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Buys only when the store is ready and the product exists and is available for purchase.
    /// </summary>
    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = controller.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                controller.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    /// <summary>
    /// 获取IAPiGDS（逻辑消耗）
    /// </summary>
    /// <param name="iap_id"></param>
    /// <param name="iapGDS"></param>
    protected IapGDS getIapGDS(int iap_id, IapGDS iapGDS)
    {
        // A server-supplied IapGDS takes priority; otherwise lookup goes by ID, then the daily
        // list, then the random list, and returns null if all fail.
        if (iapGDS == null)
        {
            var iapVO = PaymentProxy.Instance.getIapVOByID(iap_id);
            if (iapVO == null)
            {
                iapVO = PaymentProxy.Instance.iapDailyList.Find(
                    delegate (IapVO i)
                    {
                        return i.IapId == iap_id;
                    });
            }
            if (iapVO == null)
            {
                iapVO = PaymentProxy.Instance.iapRandomList.Find(
                    delegate (IapVO i)
                    {
                        return i.IapId == iap_id;
                    });
            }
            if (iapVO != null)
            {
                iapGDS = iapVO.IapGDS;
            }
        }
        return iapGDS;
    }
}
