/*
 * Connects Soomla store events to the game. A market purchase is packed into a signed receipt and
 * sent to the server through NetProxy.OnPayment. Refunds, cancellations and finished purchases
 * clear the saved purchase record and hide the screen indicator. The handler also sets the
 * SoomlaManager initialized and billingSupported flags that IRONPayment and its callers read.
 * Handlers are active only after an instance is constructed, and nothing here unsubscribes them,
 * so each extra instance adds another full set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO.MVC;
using Soomla.Store;
using Soomla;
using Soomla.Store.GK;
namespace Soomla.Store.GK
{
	/// <summary>
	/// 所有在这个类中处理的代码都是通过事件来通知的
	/// 其中以下几个需要关注
	/// - onMarketPurchase 购买成功，提交服务器验证后完成购买处理
	/// - onMarketRefund 退款，清除购买记录
	/// - onSoomlaStoreInitialized 初始化完成
	/// </summary>
	public class SoomlaEventHandler
	{
		public SoomlaEventHandler ()
		{
			StoreEvents.OnMarketPurchase += onMarketPurchase;
			StoreEvents.OnMarketRefund += onMarketRefund;
			StoreEvents.OnItemPurchased += onItemPurchased;
			StoreEvents.OnGoodEquipped += onGoodEquipped;
			StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
			StoreEvents.OnGoodUpgrade += onGoodUpgrade;
			StoreEvents.OnBillingSupported += onBillingSupported;
			StoreEvents.OnBillingNotSupported += onBillingNotSupported;
			StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
			StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
			StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
			StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
			StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
			StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
			StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
			StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
			StoreEvents.OnUnexpectedErrorInStore += onUnexpectedStoreError;
			StoreEvents.OnMarketItemsRefreshStarted += OnMarketItemsRefreshStarted;
			StoreEvents.OnMarketItemsRefreshFinished += OnMarketItemsRefreshFinished;
			StoreEvents.OnIabServiceStarted += onIabServiceStarted;
			StoreEvents.OnIabServiceStopped += onIabServiceStopped;
		}


		public void onUnexpectedStoreError(string errorMessage){
			SoomlaUtils.LogError ("SoomlaEventHandler", "error: " + errorMessage);
		}

		public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra){
			// extra must hold both orderId and purchaseToken; the Dictionary indexer throws
			// KeyNotFoundException if either key is missing.
			string orderId= extra["orderId"];
			// The cast requires a market-bought item; every pack in the catalog uses
			// PurchaseWithMarket.
			string productID = ((PurchaseWithMarket)pvi.PurchaseType).MarketItem.ProductId;
			// 完成购买，验证，刷新界面，游戏才是购买完成
			Dictionary<string,object> dict_ticket = new Dictionary<string, object>
			{
					{ "purchaseToken", extra["purchaseToken"] },
					{ "orderId", orderId},		
					{ "packageName", "com.elvaza.rok" },
					{ "productId", productID}
			};
			string ticket = JsonFx.Json.JsonWriter.Serialize(dict_ticket);
			// The token is the MD5 of the ticket's MD5 followed by a fixed salt, so it is bound to
			// this exact ticket text.
			string Token = Utils.String2MD5Hash (Utils.String2MD5Hash (ticket) + "TOKEN_SALT_PLACEHOLDER"); 
			Debug.Log("onMarketPurchase orderId:" + orderId + ", productId:" + productID) ;
			Dictionary<string, object> subDict = new Dictionary<string, object> () {
				{"ticket", ticket},
				{"token", Token}
			};
			// Payload carries this JSON as a string, so the outer JSON holds it as escaped text,
			// not as a nested object.
			string subData = JsonFx.Json.JsonWriter.Serialize (subDict);
			Dictionary<string, object> dict = new Dictionary<string, object> () {
				{"Store", "CafeBazaar"},
				{"TransactionID", orderId},					
				{"Payload", subData },			
			};
			string userData = JsonFx.Json.JsonWriter.Serialize (dict);
			int iap_id = 0;
			try{
				// The payload is the iap_id string set by IBuyProductID. A non-numeric payload
				// throws and falls back to the id saved in prefs for this product. Convert.ToInt32
				// returns 0 for null without throwing, so a null payload yields 0 and skips the
				// fallback.
				iap_id = Convert.ToInt32(payload);
			}catch(Exception e){
				Debug.Log(e.Message);
				iap_id = PaymentProxy.Instance.getIapIDFromPlayerPrefs(productID);
			}
			NetProxy.Instance.OnPayment(userData, iap_id,orderId, (IapGDS iapGDS) =>
				{
					// iapGDS有可能为空
					if (iapGDS == null)
					{	
						//购买成功后找好对应的iapGDS 的逻辑
						GKClient.IapVO iapVO = PaymentProxy.Instance.getIapVOByID (iap_id);						
						// When the server returns no IapGDS, the VO is looked up by id in the main
						// lookup, then the daily list, then the random list; the first match
						// supplies the GDS.
						if(iapVO == null)
						{		
							iapVO = PaymentProxy.Instance.iapDailyList.Find (i => i.IapId == (int)iap_id);
						}
						if(iapVO == null)
						{
							iapVO = PaymentProxy.Instance.iapRandomList.Find (i => i.IapId == (int)iap_id);							
						}
						if(iapVO != null)
						{								
							iapGDS =  iapVO.IapGDS;								
						}
					}	
					// The toast and the completion notification need a resolved GDS. The tracking
					// and cleanup below run either way.
					if(iapGDS != null)
					{
						Dictionary<string,object> dict2 = new Dictionary<string, object>();	
						dict2["name"] = global::SELSAVIO.I18N.I18n.T(iapGDS.iap_name);
						ToasterProxy.Instance.ShowToaster (global::SELSAVIO.I18N.I18n.T ("toaster.purchase.successfully",dict2), "common_tanhao");
						Facade.Instance.SendNotification(new IAPCompletedNotication("PURCHASE_COMPLETE", iapGDS));
					}
					//统计支付成功
					GKPlatform.Instance.TrackPaymentSuccessEvent ();	
					afterPurchase(productID);
				}, 				
				(int error_no) =>
				{
					// 10003 is the only error code that still clears the saved record. Any other
					// error only hides the indicator and leaves the record in prefs.
					if(error_no == 10003)//payment already success
					{			
						afterPurchase(productID);
					}
					else{
						PaymentProxy.Instance.hideScreenIndicator();
					}
				});
		}
		/// <summary>
		/// Hides the indicator and deletes the saved purchase record for this product, ending what
		/// IBuyProductID started.
		/// </summary>
		private void afterPurchase(string productID)
		{
			PaymentProxy.Instance.hideScreenIndicator ();
			PaymentProxy.Instance.deletePurchasePlayerPrefs(productID);
		}
		/// <summary>
		/// A refund goes through the same cleanup; no balance change or server call happens here.
		/// </summary>
		public void onMarketRefund(PurchasableVirtualItem pvi){
			string productID = ((PurchaseWithMarket)pvi.PurchaseType).MarketItem.ProductId;
			afterPurchase (productID);
		}
		public void onItemPurchased(PurchasableVirtualItem pvi, string payload){

		}
		public void onGoodEquipped(EquippableVG good){}
		public void onGoodUnequipped(EquippableVG good){}
		public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade){}

		public void onBillingSupported() {
			// 1 marks billing as supported and 0 as not supported; the two events below are the
			// only places here that write the field.
			SoomlaManager.Instance.billingSupported = 1;
		}
		public void onBillingNotSupported() {
			SoomlaManager.Instance.billingSupported = 0;
		}

		public void onMarketPurchaseStarted(PurchasableVirtualItem pvi) {

		}
		public void onItemPurchaseStarted(PurchasableVirtualItem pvi) {

		}
		/// <summary>
		/// A cancelled purchase is cleaned up like a completed one, so the next purchase starts
		/// without a leftover record.
		/// </summary>
		public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi){
			string productID = ((PurchaseWithMarket)pvi.PurchaseType).MarketItem.ProductId;
			afterPurchase(productID);
		}
		public void onMarketPurchaseDeferred(PurchasableVirtualItem pvi, string payload){

		}

		public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded){
			if (virtualCurrency != null) {
				SoomlaUtils.LogDebug ("SOOMLA SoomlaEventHandler", "Currency: " + virtualCurrency.Name + " Balance Changed.");
			}
		}

		public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded){


		}
		public void onRestoreTransactionsStarted(){
		}
		public void onRestoreTransactionsFinished(bool success){

		}
		public void onVerificationStarted(PurchasableVirtualItem pvi){

		}

		public void onSoomlaStoreInitialized() {
			if(StoreInfo.CurrencyPacks.Count > 0){
				SoomlaUtils.LogDebug ("SOOMLA SoomlaEventHandler", "Currency Packs count:" + StoreInfo.CurrencyPacks.Count);				
			}
			// IBuyProductID skips every purchase until this flag is set.
			SoomlaManager.Instance.initialized = true;
		}

		public void OnMarketItemsRefreshStarted() {
			SoomlaUtils.LogDebug ("SOOMLA SoomlaEventHandler", "OnMarketItemsRefreshStarted");
		}
		public void OnMarketItemsRefreshFinished (System.Collections.Generic.List<MarketItem> list)
		{
			SoomlaUtils.LogDebug ("SOOMLA SoomlaEventHandler", "OnMarketItemsRefreshFinished");
			// This only logs each item's market price; prices shown to players still come from
			// IapMapAmount.
			foreach (MarketItem marketitem in list) {
				SoomlaUtils.LogDebug ("SOOMLA SoomlaEventHandler", "productID:" + marketitem.ProductId + ",marketPrice:" + marketitem.MarketPriceAndCurrency + ",marketCurrencyCode:" + marketitem.MarketCurrencyCode);
			}
		}
		public void onIabServiceStarted() {

		}

		public void onIabServiceStopped() {

		}

	}
}
