/*
 * Keeps a single instance alive across scene loads and relays platform callbacks to
 * GKPlatform.Instance: user info goes to LoginCallBack, payment info to PaymentCallBack, and Login
 * and UploadUserData pass straight through.
 */
using UnityEngine;

///<summary> 
/// 回调平台对玩家的操作：重启App、ID切换、退出
/// 回调C#平台的原始信息：UserInfo、OrderInfo
/// </summary>
public class SDKTrackerCallbacks : MonoBehaviour
{
    public static SDKTrackerCallbacks Instance { get; private set; }

    public void Awake()
    {
        // The first instance becomes the singleton and survives scene loads, and any later
        // duplicate destroys its whole GameObject.
        if (null == Instance)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Start()
    {
        // 让游戏画面不遮盖广告
        GKOther.SurfaceViewSetZOrderNotTop();
    }

    public void OnDestroy()
    {
        CancelInvoke();
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, and Instance is not cleared, but Unity's ==
    /// then treats it as null, so a later Awake can take the slot.
    /// </summary>
    public static void Dispose()
    {
        if (null != Instance)
        {
            Destroy(Instance.gameObject);
        }
    }

    public void reloadGameWithUserInfo(string userInfo)
    {
        GKPlatform.Instance.LoginCallBack(userInfo);
    }

    public void oasPayResponse(string info)
    {
        GKPlatform.Instance.PaymentCallBack(info);
    }
    public void onExitGame(string info)
    {
    }

    public void Login()
    {
        GKPlatform.Instance.Login();
    }

    public void UploadUserAllianceData()
    {
    }

    public void UploadUserData()
    {
        GKPlatform.Instance.UploadUserData();
    }
}
