/*
 * Dispatches server push notices to the client's proxies and listeners. The outer switch picks a
 * path by the notice's display position. For refresh and alliance-tip positions, an inner switch
 * on the numeric id picks a handler, which either calls a proxy singleton to refetch or update
 * local state, or sends a notification for listeners to react to. Toaster, alert and broadcast
 * notices pass their id and args to the matching proxy for parsing. Unmatched positions or ids
 * skip the switch entirely and reach only the final id check after it.
 */
using System;
using SELSAVIO.MVC;

/// <summary>
/// Routes a server push notice by display position, then by notice id.
/// </summary>
public class CheckPushNoticeCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        PushNoticeNotication pushNotice = notification as PushNoticeNotication;
        // Throws NullReferenceException if the notification is not a PushNoticeNotication.
        switch ((NoticePositionConstants)pushNotice.type)
        {
            // REFRESH and ALLIANCE_TIP share one inner switch, so a given id is handled the same
            // way under either position.
            case NoticePositionConstants.REFRESH:
            case NoticePositionConstants.ALLIANCE_TIP:
                // For these positions id must be a numeric string, or Convert.ToInt32 throws
                // FormatException.
                switch ((NoticeTypeConstants)Convert.ToInt32(pushNotice.id))
                {
                    case NoticeTypeConstants.ALLIANCE_HELP_INDEX:
                        // Help and reinforce ids refetch or reopen data directly, while most other
                        // alliance ids only send a named notification for listeners.
                        AllianceHelpProxy.Instance.GetAllianceHelpList(null);
                        break;
                    case NoticeTypeConstants.ALLIANCE_REINFORCE_INDEX:
                        SendNotification(new EmbassyNotification());
                        break;
                    // Local alliance state is cleared before the UI hears about the kick, so
                    // listeners see no alliance.
                    case NoticeTypeConstants.ALLIANCE_KICK_MEMBER:
                        AllianceProxy.Instance.ClearAlliance();
                        PlayerProxy.Instance.QuitAlliance();
                        SendNotification(new DefaultNotication("kicked_from_alliance"));
                        break;
                    case NoticeTypeConstants.ALLIANCE_COMMENT_INDEX:
                        SendNotification(new DefaultNotication("update_alliance_comment"));
                        break;
                    case NoticeTypeConstants.ALLIANCE_MEMBER_INDEX:
                        SendNotification(new DefaultNotication("update_alliance_member"));
                        // Member changes do two things: they notify member listeners and also
                        // refetch the tip list, so any badge counts stay current.
                        AllianceTipProxy.Instance.GetTipList();
                        break;
                    case NoticeTypeConstants.ALLIANCE_GIFT_INDEX:
                        SendNotification(new DefaultNotication("update_alliance_gift"));
                        break;
                    case NoticeTypeConstants.ACTIVITY_NOTICE_INDEX:
                        // Refreshes activity state from the notice.
                        ActivityProxy.Instance.SetActivityAttr(0);  //根據ActivityNotice刷新活動狀態
                        break;
                    // Both list pages send the same ShowUINoticeNotication with true, so listeners
                    // cannot tell which page triggered it.
                    case NoticeTypeConstants.ALLIANCE_HELP_LIST_PAGE:
                    case NoticeTypeConstants.ALLIANCE_SHOP_LIST_PAGE:
                        SendNotification(new ShowUINoticeNotication(true));
                        break;
                    case NoticeTypeConstants.ALLIANCE_TIP_RALLY:
                        // Each ALLIANCE_TIP_* id maps to its matching AllianceTipConstants value;
                        // the comment id maps to COMMENTS.
                        AllianceTipProxy.Instance.UpdateAllianceTip(AllianceTipConstants.RALLY);
                        break;
                    case NoticeTypeConstants.ALLIANCE_TIP_HELP:
                        AllianceTipProxy.Instance.UpdateAllianceTip(AllianceTipConstants.HELP);
                        break;
                    case NoticeTypeConstants.ALLIANCE_TIP_MEMBER:
                        AllianceTipProxy.Instance.UpdateAllianceTip(AllianceTipConstants.MEMBER);
                        break;
                    case NoticeTypeConstants.ALLIANCE_TIP_GIFT:
                        AllianceTipProxy.Instance.UpdateAllianceTip(AllianceTipConstants.GIFT);
                        break;
                    case NoticeTypeConstants.ALLIANCE_TIP_COMMENT:
                        AllianceTipProxy.Instance.UpdateAllianceTip(AllianceTipConstants.COMMENTS);
                        break;
                    case NoticeTypeConstants.ACTIVITY_CROSS_INDEX:
                        // Cross-server activity notices refetch the server list rather than
                        // updating from the notice itself.
                        NetProxy.Instance.GetCrossServerList(true);
                        break;
                }
                break;
            case NoticePositionConstants.TOASTER:
                // Toaster and alert ids are passed through as strings, so unlike the inner switch
                // they need not be numeric.
                ToasterProxy.Instance.ParseToaster(pushNotice.id, pushNotice.args);
                break;
            case NoticePositionConstants.ALERT:
                ToasterProxy.Instance.ParseAlert(pushNotice.id, pushNotice.args);
                break;
            case NoticePositionConstants.BORADCAST:
                // Broadcasts are dropped until the tutorial is done; they are not queued.
                if (PlayerProxy.Instance.FTEComplete)
                {
                    BroadcastProxy.Instance.ParseBroadcast(pushNotice.id, pushNotice.args);
                }
                break;
        }
        // Runs for every position; id must not be null.
        if (pushNotice.id.StartsWith("broadcast.businessman"))
        {
            // This runs even when the broadcast itself was dropped by the tutorial check above, so
            // the merchant view point still moves before the tutorial is done.
            MapFogProxy.Instance.UpdateMerchantViewPoint();
        }
    }
}
