using LuaState = System.IntPtr;
using LuaCSFunction = System.Func<System.IntPtr, int>;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary> 平台枚举 </summary>
/// <remarks> Elvaza(test): 0, Oasis: 1, Arabic: 2, MG: 3, IRON: 4, MaJiaPackage: 5, MG_2: 6, KAOPU = 7 </remarks>
public abstract class IPlatForm
{
    // trackingmore生成的platformToken
    protected string m_platformToken;
    // 展示玩家ID
    protected string m_platformUID;

    protected int m_platform;
    protected int m_package;
    protected enum PlatformRules
    {
        ELVAZA = 0,
        OASIS = 1,
        ARABIC = 2,
        MG = 3,
        IRON = 4,
        MA_JIA_PACKAGE = 5,
        MG_2 = 6,
        KAOPU = 7,
        QIHOO = 8,
        HUAWEI = 9
    };

    ///<summary> 厂商认证系统 </summary>
    /// <param name=""></param>
    /// <returns> token, uid </returns>
    public virtual void ILoginPlatForm() { }

    ///<summary> OS枚举 </summary>
    protected enum OSEnum
    {
        IOS = 0,
        ANDROID = 1,
        EDITOR = 2,
        UWP = 3,
        KINDLE = 4,
        WEBGL = 5,
        GAMEROOM = 6,
        TAPTAP = 7,
        SAMSUNG = 8,
        KAOPU = 9
    }

    /// <summary>
    /// 当前安装校验:IOS ? 0 : ANDROID ? 1 : EDITOR ? 2 : UWP ? 3 : KINDLE ? 4 : WEBGL ? 5 : GAMEROOM ? 6 : TAPTAP ? 7 : SAMSUNG ? 8 : KAOPU ? 9
    /// </summary>
    protected int m_os
    {
        get
        {
#if UNITY_IOS
            return 0;
#elif UNITY_ANDROID
                return 1;
#endif
#if (UNITY_EDITOR || UNITY_WIN)
                return 2;
#elif UNITY_IOS
                return 0;
#elif UNITY_ANDROID
                return 1;
#endif
#if (!UNITY_IOS && !UNITY_ANDROID)
                return 2;
#endif

        }
    }

    ///<summary> 获取当前OS /// <param name=""></param>/// <returns> Android: 1 </returns>
    public virtual int IGetOS() { return m_os; }

    ///<summary> SDK在LineServer相关的额外参数 /// <param name=""></param>/// <returns>  </returns>
    public abstract Dictionary<string, object> ILineSvrArgs();

    ///<summary> 切换用户，退出登录 /// <param name="callback">回调，判空</param>/// <remarks> IOS用于切换ID，包括内部逻辑，android为退出登录 </remarks>
    public virtual void ISwitchUser(Action callback = null) { }

    ///<summary> 向platform上传玩家信息，在需要时调用 /// <param name=""></param>/// <returns> </returns>
    public virtual void IUploadUserData() { }

    ///<summary> 初始化IAP逻辑 /// <param name=""></param>/// <returns>  </returns>
    public abstract void IInitIAPForLogic();

    ///<summary> 承接C#语言改变，传递java的参数 /// <param name="lang"></param>/// <returns> 1: zh-TW, 2: kr, 3: jp, other: en , 11: zh-HK </returns>
    public virtual void IChangeLanguage(int lang) { }

    ///<summary> 上传tracking事件 /// <param name="eventname"></param>/// <param name="parameters"></param>/// <returns></returns>
    public virtual void ITrackEvent(string eventname, Dictionary<string, string> parameters) { }

    ///<summary> 跟踪城堡等级 /// <param name="level"></param>/// <returns></returns>
    public virtual void ITrackCastleLevelEvent(int level) { }

    /// <summary>
    /// 跟踪城堡等级--kaopu
    /// </summary>
    /// <param name="level"></param>
    /// <param name="exp"></param>
    public virtual void ITrackCastleLevel6Event(int level, long exp) { }

    ///<summary> 跟踪领主等级 /// <param name="level"></param>/// <returns></returns>
    public virtual void ITrackHeroLevelEvent(int level) { }

    ///<summary> 跟踪用户登陆游戏服务器 /// <param name=""></param>/// <returns></returns>
    public virtual void ITrackLoginGameServerEvent() { }

    ///<summary> 跟踪付款成功 /// <param name=""></param>/// <returns></returns>
    public virtual void ITrackPaymentSuccessEvent() { }

    ///<summary> 跟踪教学完成进度 /// <param name="af_success"></param>/// <param name="af_content_id"></param>/// <returns></returns>
    public virtual void ITrackTutorialCompletionEvent(string af_success, string af_content_id) { }

    ///<summary> 跟踪交易详细，dynatrace的交易记录 /// <param name="contentID"></param>/// <param name="contentType"></param>/// <param name="revenue"></param>/// <param name="currency"></param>/// <returns></returns>
    public virtual void ITrackPurchaseEvent(string contentID, string contentType, string revenue, string currency) { }

    ///<summary> 退出Application /// <param name=""></param>/// <returns></returns>
    public virtual void IEntranceSceneHandler() { }
    public virtual void IRestartGameHandler() { }

    ///<summary> 获取线上productID，兼容iOS Gekko和其他productID /// <param name="OriginID"></param>/// <returns></returns>
    public abstract string IGetProductID(string OriginID);

    ///<summary> 多货币：获取当地货币 /// <param name="productID"></param>/// <returns></returns>
    public abstract string IlocalizedPriceString(string productID);

    ///<summary> 多货币：显示Sale前价格 /// <param name="productID"></param>/// <returns></returns>
    public abstract string IoriginalPriceString(string productID, float percent);
    public abstract void IBuyProductID(string productID, int iap_id, GKClient.IapVO iapVO);

    ///<summary> IAP是否已初始化 /// <param name=""></param>/// <returns></returns>
    public abstract bool IisIAPInitialized();

    /// <summary>
    /// 支付进入前台刷新 
    /// </summary>
    public virtual void IReceivePaymentRefresh() { }

    ///<summary> 支付成功提示 /// <param name=""></param>
    public virtual void INotifyPaymentSuccess() { }

    ///<summary> 清除支付pendingIapDic /// <param name=""></param>
    public virtual void IClearPendingIapDic() { }

    /// <summary>
    /// 承接C#层 PlatformIntf 函数调用
    /// </summary>
    /// LogicService接收Android和iOS对应的info信息
    public virtual void ILoginPlatFormCallBack(string UserInfo) { }

    /// <summary>
    /// 支付回调
    /// </summary>
    public virtual void IPaymentCallBack(string result) { }
}
