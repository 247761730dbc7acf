using System.Collections.Generic;
using SELSAVIO.MVC;
using GKClient;
using GKServer;
using UnityEngine;

/// <summary>
/// The packs on sale (the normal, daily and random lists) and the player's time cards (weekly,
/// monthly, quarterly, yearly: each gives a reward every day until its end time), as the server
/// last told; opens the windows that offer them.
/// </summary>
public class PaymentProxy : Proxy
{
    public new const string NAME = "PaymentProxy";
    // PlayerPrefs key: the day (server days since 1970) the month card window last showed.
    public const string MONTH_CARD_SHOWN_DAY = "month_card_shown_day";
    // A player who never paid is offered the packs once in this many returns to the city.
    public const int RANDOM_SHOW_CHANCE = 5;
    private const int DAY = 86400;

    public List<IapVO> iapList = new List<IapVO>();
    public List<IapVO> iapDailyList = new List<IapVO>();
    public List<IapVO> iapRandomList = new List<IapVO>();

    public bool isMonthCardInited;
    public int weekly_card_end_time;
    public int monthly_card_end_time;
    public int quarterly_card_end_time;
    public int yearly_card_end_time;
    // When the cards' reward was last claimed, and whether the player ever paid.
    public int card_claim_time;
    public bool paid;

    public PaymentProxy() : base(NAME, null)
    {
    }

    public static PaymentProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as PaymentProxy; }
    }

    public void SeedIapList(IapListServerVO receive)
    {
        iapList = ToIapVOs(receive.list);
        iapDailyList = ToIapVOs(receive.daily_list);
        iapRandomList = ToIapVOs(receive.random_list);
        weekly_card_end_time = receive.weekly_card_end_time;
        monthly_card_end_time = receive.monthly_card_end_time;
        quarterly_card_end_time = receive.quarterly_card_end_time;
        yearly_card_end_time = receive.yearly_card_end_time;
        card_claim_time = receive.card_claim_time;
        paid = receive.paid;
        isMonthCardInited = true;
    }

    private List<IapVO> ToIapVOs(List<IapItemServerVO> list)
    {
        List<IapVO> vos = new List<IapVO>();
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                vos.Add(new IapVO(list[i].gds.iap_id, list[i].buy_count, list[i].left_count, list[i].gds, i, null));
            }
        }
        return vos;
    }

    /// <summary>
    /// A card still running whose reward of today is not yet claimed.
    /// </summary>
    public bool isTimeCardClaim()
    {
        int now = Settings.ServerTime;
        bool running = now < weekly_card_end_time || now < monthly_card_end_time || now < quarterly_card_end_time || now < yearly_card_end_time;
        return running && card_claim_time / DAY < now / DAY;
    }

    /// <summary>
    /// The month card window shows once a day.
    /// </summary>
    public bool isShowedMonthCardWindow()
    {
        return PlayerPrefs.GetInt(MONTH_CARD_SHOWN_DAY, -1) == Settings.ServerTime / DAY;
    }

    public void OpenMonthCard()
    {
        PlayerPrefs.SetInt(MONTH_CARD_SHOWN_DAY, Settings.ServerTime / DAY);
        GKFrameManager.Instance.Show("monthcard_dialog", "monthcard_content", this, "popwindow");
    }

    /// <summary>
    /// Back in the city, a player who never paid is sometimes offered the packs.
    /// </summary>
    public void randomShowPaymentDialog()
    {
        if (!paid && iapList.Count > 0 && Random.Range(0, RANDOM_SHOW_CHANCE) == 0)
        {
            Utils.ShowPaymentView(IAPViewTypeConstants.ANY);
        }
    }

    // PlayerPrefs keys of a purchase on its way: its iap_id by store product, and back.
    private const string PURCHASE_IAP = "purchase_iap_";
    private const string PURCHASE_PRODUCT = "purchase_product_";

    /// <summary>
    /// The store's product for a pack's product id: the packs are sold under their own ids.
    /// </summary>
    public string getPrefabProductID(string productID)
    {
        return productID;
    }

    /// <summary>
    /// Keeps which pack a purchase is for until the store delivers it.
    /// </summary>
    public void savePurchasePlayerPrefs(int iap_id, string productID)
    {
        PlayerPrefs.SetInt(PURCHASE_IAP + productID, iap_id);
        PlayerPrefs.SetString(PURCHASE_PRODUCT + iap_id, productID);
    }

    public int getIapIDFromPlayerPrefs(string productID)
    {
        return PlayerPrefs.GetInt(PURCHASE_IAP + productID, 0);
    }

    public void deletePurchasePlayerPrefs(string productID)
    {
        PlayerPrefs.DeleteKey(PURCHASE_PRODUCT + getIapIDFromPlayerPrefs(productID));
        PlayerPrefs.DeleteKey(PURCHASE_IAP + productID);
    }

    public void deletePurchasePlayerPrefs(int iap_id)
    {
        PlayerPrefs.DeleteKey(PURCHASE_IAP + PlayerPrefs.GetString(PURCHASE_PRODUCT + iap_id));
        PlayerPrefs.DeleteKey(PURCHASE_PRODUCT + iap_id);
    }

    /// <summary>
    /// The first pack on sale under a store product, or 0.
    /// </summary>
    public int getDefaultIapID(string productID)
    {
        IapVO iapVO = iapList.Find(i => i.IapGDS != null && getPrefabProductID(i.IapGDS.product_id) == productID);
        return iapVO == null ? 0 : iapVO.IapId;
    }

    public IapVO getIapVOByID(int iap_id)
    {
        return iapList.Find(i => i.IapId == iap_id);
    }

    public void showScreenIndicator()
    {
        SocketProxy.Instance.ShowScreenIndicator(true);
    }

    public void hideScreenIndicator()
    {
        SocketProxy.Instance.ReStartScreenIndicator();
    }

    /// <summary>
    /// The dragon's gift: its seven days of rewards, the first of them paid.
    /// </summary>
    public void OpenDragonGift()
    {
        GKFrameManager.Instance.Show("dragon_sevendays_login_dialog", "dragon_sevendays_login_content", null, "popwindow");
    }

    public void BuyProductID(string productID, int iap_id, IapVO iapVO)
    {
        GKPlatform.Instance.BuyProductID(productID, iap_id, iapVO);
    }
}
