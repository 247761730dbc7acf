/* **
 * Wrapper of GKNet
 * **/
using System;
using SELSAVIO;
using SELSAVIO.Net;
using SELSAVIO.I18N;
using UnityEngine;
using System.Collections.Generic;
using SELSAVIO.MVC;
using UnityEngine.SceneManagement;

public sealed class NetRTS
{
    /// <summary>
    /// Server error codes that get dedicated alerts in HandleSvrCode; of these, only
    /// CLEAR_USER_INFO is also handled in HandleLoadingSvrCode.
    /// </summary>
    private const int BAN_USER_MSG_ID = 10004;
    private const int CLEAR_USER_INFO = 20064;
    private const int PAY_BUILDING_NOT_ENOUGH = 13053;
    private const int OTHER_LOGIN = 11004;

    /// <summary>
    /// In-game handler for server error codes. Four codes get their own alerts. For any other code,
    /// reason is shown as a localization key if I18n contains it, otherwise as the generic message
    /// with errorcode filled in. For example, code 12345 with an unknown reason shows
    /// alert.server.error.message formatted with errorcode 12345.
    /// </summary>
    public static void HandleSvrCode(int code, string reason)
    {
        switch (code)
        {
            case BAN_USER_MSG_ID:
                PlayerProxy.Instance.ShowSilence();
                break;
            case CLEAR_USER_INFO:
                GKAlert.Show(I18n.T("net.error.connect"), I18n.T("common.warning"), GKClient.ALERT_LEVEL.ERROR, GKClient.ButtonFlag.LEFT,
                    I18n.T("common.try.again"), () =>
                    {
                        AccountProxy.ResetAccountInfo();
                        RestartGame();
                    });
                break;

            case PAY_BUILDING_NOT_ENOUGH:
                GKAlert.Show(I18n.T("alert.notice.paybuilding.time.notenough"), I18n.T("common.notice"),
                            GKClient.ALERT_LEVEL.NOTICE, GKClient.ButtonFlag.RIGHT,
                            I18n.T("common.confirm"), () => {
                                Utils.ShowSecondBuildingJob();
                            }, () => {
                                    
                            }, I18n.T("common.cancel"));
                break;

            case OTHER_LOGIN:
                // Closes any open alert first, so the other-login warning is the one on screen.
                GKFrameManager.Instance.Hide("alert");
                GKAlert.Show(I18n.T("another.login.warning"), I18n.T("common.warning"), GKClient.ALERT_LEVEL.ERROR, GKClient.ButtonFlag.RIGHT,
                    I18n.T("common.contact"), () =>
                    {
                        HelpshiftProxy.Instance.showConversation();
                    },
                    () =>
                    {
                        RestartGame();
                    }, I18n.T("common.restart"));
                break;
            default:
                var dict = new Dictionary<string, object>();
                dict.Add ("errorcode", code);
                var reasonStr = I18n.Contain (reason) ? I18n.T (reason) : I18n.T ("alert.server.error.message", dict);
                GKAlert.Show(reasonStr, string.Empty, GKClient.ALERT_LEVEL.NOTICE);
                break;
        }
    }
    /// <summary>
    /// Variant used before Settings.InitDone is set. Alerts go through ShowLoadingAlert
    /// notifications instead of GKAlert. Unlike HandleSvrCode, the default case passes reason
    /// straight to I18n.T with no Contain check and offers only contact or quit.
    /// </summary>
    public static void HandleLoadingSvrCode(int code, string reason)
    {
        switch (code)
        {
            case CLEAR_USER_INFO:
                ShowLoadingAlert(I18n.T("common.warning"), I18n.T("net.error.connect"), GKClient.ButtonFlag.LEFT, I18n.T("common.try.again"),
                  () =>
                  {
                      AccountProxy.ResetAccountInfo();
                      Facade.Instance.SendNotification(new NetErrorNotication("hide_start_up_net_error"));
                      RestartGame();
                  });
                break;
            default:
                ShowLoadingAlert(I18n.T("common.warning"), I18n.T(reason), GKClient.ButtonFlag.RIGHT, I18n.T("common.contact"),
                    () =>
                    {
                        HelpshiftProxy.Instance.showConversation();
                    }, () =>
                    {
                        Application.Quit();
                    }, I18n.T("common.quit.game"));
                break;
        }
    }

    /// <summary>
    /// Packs the alert into an AlertInfo carried by a NetErrorNotication, which is sent through the
    /// facade instead of being shown directly. Whichever handler listens for that notification does
    /// the display.
    /// </summary>
    public static void ShowLoadingAlert(string title = "Alert", string desc = "", int flag = GKClient.ButtonFlag.LEFT,
       string confirmLabel = "", Action confirmCallback = null, Action cancelCallback = null, string cancelLabel = "")
    {
        Facade.Instance.SendNotification(new NetErrorNotication(new AlertInfo(title, desc, flag, confirmLabel, confirmCallback, cancelCallback, cancelLabel), 0));
    }

    /// <summary>
    /// Returns at once, doing nothing else, when GKHuawei.restartGame reports true. Otherwise it
    /// loads the Loading scene, and because SceneManager.LoadScene only takes effect on the next
    /// frame, the cleanup below still runs first. InitDone is cleared so NetRTSCommand takes its
    /// before-init branches afterwards. Sockets are closed, platform, cache and filter state is
    /// cleared, and every mediator, command and proxy is then removed from the facade.
    /// </summary>
    public static void RestartGame()
    {
        if (GKHuawei.restartGame()) return;

        SceneManager.LoadScene("Loading");
        Settings.InitDone = false;
        GKNet.Instance.CloseAll();

        GKPlatform.Instance.RestartGameHandler();

        GKPlatform.Instance.ClearPendingIapDic();

        SoundManager.Instance.StopAllSound();
        //Clear Data
        VersionSystem.Instance.Clear();
        MapCache.Instance.Clear();
        WordFilterSystem.Ins.Clear();
        Facade.Instance.RemoveAllMediator();
        Facade.Instance.RemoveAllCommand();
        Facade.Instance.RemoveAllProxy();

    }

    /// <summary>
    /// Reopens the game server socket. When it opens, broadcasts are re-registered and the
    /// reconnect protocol is sent; that protocol's completion lambda restarts the screen indicator
    /// and clears pending net indicators. Callback is called once ReconnectGameServer returns,
    /// outside that completion lambda.
    /// </summary>
    public static void ActiveSocket(Action Callback)
    {
        SocketProxy.Instance.ShowScreenIndicator(false);

        GKNet.Instance.Open<Dictionary<string, string>>(NetAPI.GAME_SERVER, payload => {
            NetProxy.Instance.ReceiveServerBroadCast(NetAPI.GAME_SERVER);
            NetProxy.Instance.ReconnectGameServer(
                () =>
                {
                    SocketProxy.Instance.ReStartScreenIndicator();
                    NetIndicatorManager.Instance.Clear();
                });
            Callback();
        });
    }
}
