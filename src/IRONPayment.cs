/*
 * Singleton payment helper that maps a market product id to a fixed local-currency amount and
 * builds the price strings shown to players from that amount. IapMapAmount is static, so the store
 * asset table can price its packs before any instance exists. The init and readiness calls pass
 * straight through to SoomlaManager.
 */
using System;
using SELSAVIO.I18N;
using GKClient;

/// <summary>
/// 负责内购
/// </summary>

public class IRONPayment : IPayment
{
	protected static volatile IRONPayment m_instance;
	protected static readonly object m_staticSyncRoot = new object ();
	public IRONPayment ()
	{
	}

	public override string ProductPrefix
	{
		get{ return "com.elvaza.rok."; }
	}

	public void InitIAPForLogic ()
	{
		Soomla.Store.GK.SoomlaManager.Instance.Init ();
	}

	public bool isIAPInitialized ()
	{
		return Soomla.Store.GK.SoomlaManager.Instance.initialized;
	}


	public override string localizedPriceString (string productID)
	{

		// The cast to int drops any fraction before comma formatting, so 200000 is shown as
		// 200,000 after the currency text.
		return GKRTL.Convert (Utils.getCurrency ("IRR")) + ((int)IapMapAmount (productID)).FormatWithComma ();
	}

	public override string originalPriceString (string productID, float percent)
	{
		float amount = IapMapAmount (productID);
		// percent is a fraction: an amount of 200000 with 0.25 gives 250000, which "F" prints with
		// two decimals and no thousands separators.
		float originalAmount = amount * (1 + percent);
		return GKRTL.Convert (Utils.getCurrency ("IRR")) + originalAmount.ToString ("F");
	}

	public static float IapMapAmount (string product_id)
	{
		switch (product_id) {
		case "com.elvaza.rok.0.99":
			return 40000;
		case "com.elvaza.rok.4.99":
			return 200000;
		case "com.elvaza.rok.9.99":
			return 400000;
		case "com.elvaza.rok.19.99":
			return 800000;
		case "com.elvaza.rok.49.99":
			return 2000000;
		case "com.elvaza.rok.99.99":
			return 4000000;
		default:
			// Any unmatched id, including null, is priced like the smallest pack.
			return 40000;
		}
	}

	public static IRONPayment Instance {
		get {
			// This is a double-checked lock: volatile and the second null test stop two threads
			// from each creating an instance.
			if (m_instance == null) {
				lock (m_staticSyncRoot) {
					if (m_instance == null)
						m_instance = new IRONPayment ();
				}
			}
			return m_instance;
		}
	}
}
