/*
 * Turns network notifications into user-facing alerts and recovery steps. Execute dispatches on
 * the notification name: socket errors go to ExcuteNetError, while server maintenance and login
 * bans show a contact-or-quit alert through NetRTS.ShowLoadingAlert. ExcuteNetError branches on
 * the socket state and then on InGame, which mirrors Settings.InitDone. Before init, problems are
 * reported as loading alerts and end in a restart or quit. In game, GKAlert is used and dropped
 * connections are left to the socket's TryToReconnect. Unlike the other commands here, Execute
 * does not call base.Execute.
 */
using SELSAVIO;
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using SELSAVIO.Net;
using UnityEngine;

public class NetRTSCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        // Any other name is ignored. Each case uses an as-cast, so a notification with one of
        // these names but a different type yields null, and the next field read throws.
        switch (notification.Name)
        {
            case "netErrorNotification":
                ExcuteNetError(notification as NetErrorNotication);
                break;
            case "server_maintance":
                NetErrorNotication notication = notification as NetErrorNotication;
                ExcuteMaintance(notication.time);
                break;
            case "forbid_login":
                NetErrorNotication ban = notification as NetErrorNotication;
                // The ban's time field is formatted to local time by
                // Utils.formatterTimestampToLocal and filled into the time placeholder of
                // common.ban.msg.
                string result =  I18n.T ("common.ban.msg", new System.Collections.Generic.Dictionary<string, object> () {
                    {"time", Utils.formatterTimestampToLocal(ban.time)}});

                    NetRTS.ShowLoadingAlert(I18n.T("common.warning"), result, GKClient.ButtonFlag.RIGHT, I18n.T("common.contact"),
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
    /// Shows the same contact-or-quit alert as a ban, but with the fixed common.svr.close message.
    /// </summary>
    private void ExcuteMaintance(int time)
    {
        NetRTS.ShowLoadingAlert(I18n.T("common.warning"), I18n.T("common.svr.close"), GKClient.ButtonFlag.RIGHT, I18n.T("common.contact"),
            () => {
                HelpshiftProxy.Instance.showConversation();
            }, () => {
                Application.Quit();
            }, I18n.T("common.quit.game"));
    }

    private void ExcuteNetError(NetErrorNotication noti)
    {
        switch (noti.state)
        {
            case GKWebSocketErrors.SVR_ERROR:
                // The server's error_type is cast straight to ALERT_LEVEL, so its number must
                // match the enum. Levels other than NOTICE and FORCE_UPGRADE produce no alert in
                // either branch.
                GKClient.ALERT_LEVEL level = (GKClient.ALERT_LEVEL)noti.error.error_type;
                if (InGame)
                {
                    // Any open alert is closed first, even when the level then matches no case
                    // below.
                    GKFrameManager.Instance.Hide("alert");
                    switch (level)
                    {
                        case GKClient.ALERT_LEVEL.NOTICE:
                            NetRTS.HandleSvrCode(noti.error.error_no, noti.error.errStr);
                            break;
                        case GKClient.ALERT_LEVEL.FORCE_UPGRADE:
                            // No button here resumes the game: contact opens a support
                            // conversation, and the other button opens NetAPI.UPGRADE_SERVER
                            // through Application.OpenURL.
                            GKAlert.Show(I18n.T("alert.warning.forceupgrade"), I18n.T("common.warning"), GKClient.ALERT_LEVEL.ERROR, GKClient.ButtonFlag.RIGHT,
                                I18n.T("common.contact"),
                                () =>
                                {
                                    HelpshiftProxy.Instance.showConversation();
                                },
                                () =>
                                {
                                    Application.OpenURL(NetAPI.UPGRADE_SERVER);
                                }, I18n.T("common.upgrade"));
                            break;
                    }
                }
                else
                {
                    switch (level)
                    {
                        case GKClient.ALERT_LEVEL.FORCE_UPGRADE:
                            NetRTS.ShowLoadingAlert(I18n.T("common.warning"), I18n.T("alert.warning.forceupgrade"), GKClient.ButtonFlag.RIGHT, I18n.T("common.contact"),
                                () =>
                                {
                                    HelpshiftProxy.Instance.showConversation();
                                }, () =>
                                {
                                    Application.OpenURL(NetAPI.UPGRADE_SERVER);
                                }, I18n.T("common.upgrade"));
                            break;
                        case GKClient.ALERT_LEVEL.NOTICE:
                            NetRTS.HandleLoadingSvrCode(noti.error.error_no, noti.error.errStr);
                            break;
                    }
                }
                break;
            // Before init, a failed connection offers a restart that first hides the start-up
            // error view. In game, only the indicator is hidden and recovery is left to the
            // socket's TryToReconnect.
            case GKWebSocketErrors.CONNECTION_ERR:
                if (!InGame)
                {
                    NetRTS.ShowLoadingAlert(I18n.T("common.warning"), I18n.T("net.error.connect"), GKClient.ButtonFlag.RIGHT, I18n.T("common.contact"),
                                () =>
                                {
                                    HelpshiftProxy.Instance.showConversation();
                                }, () =>
                                {
                                    SendNotification(new NetErrorNotication("hide_start_up_net_error"));
                                    NetRTS.RestartGame();
                                }, I18n.T("common.try.again"));
                }
                else
                {
                    SocketProxy.Instance.ShowScreenIndicator(false);
                    noti.socket.TryToReconnect();
                }
                break;
            // Heartbeat timeouts before init are ignored; only in game do they start a reconnect.
            case GKWebSocketErrors.HEART_BEAT_TIMEOUT:
                if (InGame)
                {
                    SocketProxy.Instance.ShowScreenIndicator(false);
                    noti.socket.TryToReconnect();
                }
                break;
            // Only hides the indicator in game. STATE_CONNECTED and unknown states do nothing at
            // all.
            case GKWebSocketErrors.STATE_CONNECTING:
                if (InGame)
                {
                    SocketProxy.Instance.ShowScreenIndicator(false);
                }
                break;
            case GKWebSocketErrors.STATE_CONNECTED:
                break;
            // Before init, the button restarts directly. In game, the net indicators are cleared,
            // the screen indicator is restarted with -999, and the restart goes through the
            // restart_game notification, which RecoveryCommand handles by calling
            // NetRTS.RestartGame.
            case GKWebSocketErrors.CONNECTION_RE_CONNECTED_MAX:
                if (!InGame)
                {
                    NetRTS.ShowLoadingAlert(I18n.T("common.warning"), I18n.T("net.error.connect"), GKClient.ButtonFlag.RIGHT, I18n.T("common.contact"),
                                () =>
                                {
                                    HelpshiftProxy.Instance.showConversation();
                                }, () =>
                                {
                                    SendNotification(new NetErrorNotication("hide_start_up_net_error"));
                                    NetRTS.RestartGame();
                                }, I18n.T("common.restart"));
                }
                else
                {
                    NetIndicatorManager.Instance.Clear();
                    SocketProxy.Instance.ReStartScreenIndicator(-999);
                    GKAlert.Show(I18n.T("net.error.connect"), I18n.T("common.warning"), GKClient.ALERT_LEVEL.ERROR, GKClient.ButtonFlag.RIGHT,
                        I18n.T("common.contact"),
                        () =>
                        {
                            HelpshiftProxy.Instance.showConversation();
                        },
                        () =>
                        {
                            SendNotification(new DefaultNotication("restart_game"));
                        }, I18n.T("common.restart"));
                }
                break;
            // The alert is closed in both branches. In game, the reconnect protocol runs and then
            // restores the indicator; before init, the whole game restarts instead.
            case GKWebSocketErrors.CONNECTION_RE_CONNECTED:
                GKFrameManager.Instance.Hide("alert");
                if (InGame)
                {
                    NetProxy.Instance.ReconnectGameServer(
                        () =>
                        {
                            SocketProxy.Instance.ReStartScreenIndicator();
                            NetIndicatorManager.Instance.Clear();
                        });
                }
                else
                {
                    NetRTS.RestartGame();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reads Settings.InitDone on every access. NetRTS.RestartGame sets it to false, so after a
    /// restart every error here takes the before-init branch until it is set again.
    /// </summary>
    bool InGame
    {
        get
        {
            return Settings.InitDone;
        }
    }
}
