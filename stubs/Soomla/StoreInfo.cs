// Stands in for Soomla Store's StoreInfo, SoomlaStore and StoreInventory. No market is reached
// from here: SoomlaStore.Initialize takes the game's assets and reports the store ready, and
// every market purchase is answered as cancelled, so nothing is delivered. Only a test's own
// StoreInventory.AnswerNextPurchasePaid call makes the next purchase come back paid.
using System.Collections.Generic;

namespace Soomla.Store
{
    public static class StoreInfo
    {
        public static List<VirtualCurrencyPack> CurrencyPacks = new List<VirtualCurrencyPack>();
        static readonly List<PurchasableVirtualItem> sPurchasable = new List<PurchasableVirtualItem>();

        internal static void SetAssets(IStoreAssets assets)
        {
            CurrencyPacks = new List<VirtualCurrencyPack>(assets.GetCurrencyPacks());
            sPurchasable.Clear();
            sPurchasable.AddRange(CurrencyPacks);
            sPurchasable.AddRange(assets.GetGoods());
        }

        public static PurchasableVirtualItem GetPurchasableItemWithProductId(string productId)
        {
            PurchasableVirtualItem item = sPurchasable.Find(i => i.PurchaseType is PurchaseWithMarket
                && ((PurchaseWithMarket)i.PurchaseType).MarketItem.ProductId == productId);
            if (item == null) throw new VirtualItemNotFoundException("ProductId", productId);
            return item;
        }

        internal static PurchasableVirtualItem GetItemByItemId(string itemId)
        {
            PurchasableVirtualItem item = sPurchasable.Find(i => i.ItemId == itemId);
            if (item == null) throw new VirtualItemNotFoundException("ItemId", itemId);
            return item;
        }
    }

    public class VirtualItemNotFoundException : System.Exception
    {
        public VirtualItemNotFoundException(string lookupBy, string lookupValue)
            : base("Virtual item was not found when searching with " + lookupBy + "=" + lookupValue) { }
    }

    public static class SoomlaStore
    {
        public static void Initialize(IStoreAssets storeAssets)
        {
            StoreInfo.SetAssets(storeAssets);
            StoreEvents.OnSoomlaStoreInitialized();
            StoreEvents.OnBillingSupported();
        }
    }

    public static class StoreInventory
    {
        static Dictionary<string, string> sPaidExtra;

        // For tests only: the next market purchase is answered paid, with this order.
        public static void AnswerNextPurchasePaid(string orderId, string purchaseToken)
        {
            sPaidExtra = new Dictionary<string, string> { { "orderId", orderId }, { "purchaseToken", purchaseToken } };
        }

        public static void BuyItem(string itemId, string payload)
        {
            PurchasableVirtualItem item = StoreInfo.GetItemByItemId(itemId);
            StoreEvents.OnMarketPurchaseStarted(item);
            Dictionary<string, string> extra = sPaidExtra;
            sPaidExtra = null;
            if (extra == null) StoreEvents.OnMarketPurchaseCancelled(item);
            else StoreEvents.OnMarketPurchase(item, payload, extra);
        }
    }
}
