/*
 * Platform adapter that supplies signed login arguments and a login trigger, and handles purchase,
 * price and IAP-readiness calls by forwarding them to IRONPayment, PaymentProxy, NetProxy or the
 * Soomla store. A purchase goes through only after IInitIAPForLogic has started SoomlaManager and
 * the store has reported that it is initialized. The store event handler later completes each
 * purchase using the record saved here.
 */
using UnityEngine;
using GKClient;
using System.Collections.Generic;
using SELSAVIO.I18N;
using SELSAVIO.MVC;

/// <summary>
/// 接口调用 Soomla 来进行登陆和支付
/// 支持以下操作：
/// 
/// 初始化登录服务器参数，ILineSvrArgs()
/// 登陆，ILoginPlatForm()
/// 购买，IBuyProductID()
/// 查询商品当地价格，IlocalizedPriceString()
/// 查询商品原价，IoriginalPriceString()
/// 初始化支付，IInitIAPForLogic()
/// </summary>
public class IRONPlatformCaller : IPlatForm
{
	public IRONPlatformCaller ()
	{
	}

	public override Dictionary<string, object> ILineSvrArgs ()
	{
		Dictionary<string, object> m_args = new Dictionary<string, object> ();
		int user_id = AccountProxy.UserID;
		string MobileID = AccountProxy.MobileID;
		string org_mobile_id = AccountProxy.OrgMobileID;
		int t = Utils.UnixTimeStamp ();
		// The int user id, the mobile id, the timestamp and a fixed salt are joined as strings,
		// not added. For example, user 42 with mobile "abc" at t 1000 hashes "42abc1000" followed
		// by the salt.
		string v = Utils.Md5Sum (user_id + MobileID + t + "SIGN_SALT_PLACEHOLDER");
		m_args ["user_id"] = user_id;
		m_args ["mobile_id"] = MobileID;
		m_args ["org_mobile_id"] = org_mobile_id;
		m_args ["t"] = t;
		m_args ["v"] = v;
		m_args ["os_type"] = m_os;
		m_args ["is_new_game"] = GKPrefs.GetNewGameFlag ();
		m_args ["platform"] = 4;
		return m_args;
	}

	public override void ILoginPlatForm ()
	{
		// No SDK call happens here; the method only posts an SDKNotification with true.
		Facade.Instance.SendNotification (new SDKNotification (true));
	}

	public override void IInitIAPForLogic ()
	{
		IRONPayment.Instance.InitIAPForLogic ();
	}

	public override string IlocalizedPriceString (string productID)
	{
		return IRONPayment.Instance.localizedPriceString (productID);
	}

	public override string IoriginalPriceString (string productID, float percent)
	{
		return IRONPayment.Instance.originalPriceString (productID, percent);
	}

	public override void IBuyProductID (string productID, int iap_id, IapVO iapVO)
	{
		// If the store is not initialized, the purchase is skipped silently and no indicator is
		// shown.
		if (IisIAPInitialized ()) {
			PaymentProxy.Instance.showScreenIndicator ();
			// This record is saved before BuyItem, so the purchase handler can recover iap_id from
			// prefs if the payload is not numeric. The iap_id is also sent as the purchase payload
			// string.
			PaymentProxy.Instance.savePurchasePlayerPrefs (iap_id, productID);
			Soomla.Store.PurchasableVirtualItem item = Soomla.Store.StoreInfo.GetPurchasableItemWithProductId (productID);
			Soomla.Store.StoreInventory.BuyItem (item.ItemId, iap_id + ""); 
		}
	}

	public override bool IisIAPInitialized ()
	{
		return IRONPayment.Instance.isIAPInitialized ();
	}

	private string IapMapProductID (string ori_product_id)
	{
		return ori_product_id;
	}

	public override string IGetProductID (string OriginID)
	{
		return IapMapProductID (OriginID);
	}
	//接受支付后刷新界面的回调(提示弹窗)
	public override void IReceivePaymentRefresh ()
	{
		NetProxy.Instance.OnReceivePaymentRefresh ();
	}
}
