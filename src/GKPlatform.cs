/*
 * A process-wide singleton that forwards every platform call to one IPlatForm implementation and
 * returns its results unchanged. These calls cover login, OS query, server arguments, analytics
 * events, in-app purchase and scene hooks. RegisterPlatform installs IRONPlatformCaller as that
 * implementation, so it must run before any forwarding method; until then each of them
 * dereferences a null field. The wrapper adds no logic of its own, so behaviour and error handling
 * come from the implementation.
 */
using System.Collections.Generic;
using System;

public class GKPlatform
{
    /// <summary>
    /// This field is null until RegisterPlatform runs. Calling RegisterPlatform again replaces the
    /// implementation, and the earlier one is no longer reached through this wrapper.
    /// </summary>
    private IPlatForm m_platformIns;
    /// <summary>
    /// The constructor is public, so a separately created GKPlatform has its own unregistered field
    /// that Instance never sees.
    /// </summary>
    public GKPlatform() { }

    public void RegisterPlatform()
    {
        this.m_platformIns = new IRONPlatformCaller();
    }

    public void Login() { this.m_platformIns.ILoginPlatForm(); }
    //操作系统，ios返回1，Android返回2
    public int OS() { return this.m_platformIns.IGetOS(); }
    public void SwitchUser(Action callback) { this.m_platformIns.ISwitchUser(callback); }
    //返回平台服务器数据
    public Dictionary<string, object> LineSvrArgs() { return this.m_platformIns.ILineSvrArgs(); }
    /// <summary>
    /// Userinfo is passed through as a raw string; any parsing is left to the implementation.
    /// </summary>
    public void LoginCallBack(string Userinfo) { this.m_platformIns.ILoginPlatFormCallBack(Userinfo); }
    public void UploadUserData() { this.m_platformIns.IUploadUserData(); }
    public void ChangeSDKLanguage(int lang) { this.m_platformIns.IChangeLanguage(lang); }

    
    #region TalkingData
    //传值
    public void TrackEvent(string eventname, Dictionary<string, string> parameters)
    {
        this.m_platformIns.ITrackEvent(eventname, parameters);
    }
    //通过TD监控主城等级变化
    public void TrackCastleLevelEvent(int level)
    {
        this.m_platformIns.ITrackCastleLevelEvent(level);
    }
    /// <summary>
    /// Tracks the castle level6 event.
    /// </summary>
    /// <param name="level">Level.</param>
    /// <param name="exp">Exp.</param>
    public void TrackCastleLevel6Event(int level , long exp)
    {
        this.m_platformIns.ITrackCastleLevel6Event(level,exp);
    }
    //通过TD监控英雄等级变化
    public void TrackHeroleLevelEvent(int level)
    {
        this.m_platformIns.ITrackHeroLevelEvent(level);
    }
    //通过TD监控登陆GameServer
    public void TrackLoginGameServerEvent()
    {
        this.m_platformIns.ITrackLoginGameServerEvent();
    }
    /// <summary>
    /// 支付成功事件
    /// </summary>
    public void TrackPaymentSuccessEvent()
    {
        this.m_platformIns.ITrackPaymentSuccessEvent();
    }
    #endregion

    #region Apsflyer
    public void TrackPurchaseEvent(string contentID, string contentType, string revenue, string currency)
    {
        this.m_platformIns.ITrackPurchaseEvent(contentID, contentType, revenue, currency);
    }

    public void TrackTutorialCompletionEvent(string af_success, string af_content_id)
    {
        this.m_platformIns.ITrackTutorialCompletionEvent(af_success, af_content_id);
    }
    #endregion

    #region IAPMode
    public void InitIAPForLogic()
    {
        this.m_platformIns.IInitIAPForLogic();
    }

    /// <summary>
    /// 获取商品的formatted price (AppStore的product.localizedPriceString)
    /// </summary>
    /// <param name="productID"></param>
    /// <returns></returns>
    public string localizedPriceString(string productID)
    {
        return this.m_platformIns.IlocalizedPriceString(productID);
    }

    /// <summary>
    /// 获取商品打折原价
    /// </summary>
    /// <param name="productID"></param>
    /// <param name="percent"></param>
    /// <returns></returns>
    public string originalPriceString(string productID, float percent)
    {
        // percent is handed over unchanged as a float; how it is applied to the price is decided
        // by the implementation.
        return this.m_platformIns.IoriginalPriceString(productID, percent);
    }

    public void BuyProductID(string productID, int iap_id, GKClient.IapVO iapVO)
    {
        this.m_platformIns.IBuyProductID(productID, iap_id, iapVO);
    }
    public bool isIAPInitialized()
    {
        return  this.m_platformIns.IisIAPInitialized();;
    }
    public void ReceivePaymentRefresh()
    {
        this.m_platformIns.IReceivePaymentRefresh();
    }
    public void NotifyPaymentSuccess()
    {
        this.m_platformIns.INotifyPaymentSuccess();
    }
    public void PaymentCallBack(string result)
    {
        this.m_platformIns.IPaymentCallBack(result);
    }
    public string GetProductID(string OriginID)
    {
       return this.m_platformIns.IGetProductID(OriginID);
    }
    public void ClearPendingIapDic()
    {
        this.m_platformIns.IClearPendingIapDic();
    }
    #endregion

    #region Level
    public void EntranceSceneHandler()
    {
        this.m_platformIns.IEntranceSceneHandler();
    }

    public void RestartGameHandler()
    {
        this.m_platformIns.IRestartGameHandler();
    }
    #endregion


    #region 单例函数
    /// <summary>
    /// volatile makes the write of the fully built instance visible to other threads, which the
    /// double-checked lock in Instance relies on.
    /// </summary>
    protected static volatile GKPlatform m_instance;

    public static GKPlatform Instance
    {
        get
        {
            // The outer check skips the lock once the instance exists. The inner check, inside the
            // lock, stops two threads that both saw null from creating two instances.
            if (m_instance == null)
            {
                lock (m_staticSyncRoot)
                {
                    if (m_instance == null)
                        m_instance = new GKPlatform();
                }
            }

            return m_instance;
        }
    } 
    #endregion

    /// <summary>
    /// Static field initializers run before the type is first used, so this lock object exists
    /// before Instance reads it even though it is declared last.
    /// </summary>
    protected static readonly object m_staticSyncRoot = new object();
}
