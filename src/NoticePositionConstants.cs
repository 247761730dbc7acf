/// <summary>
/// 推送通知的显示位置 (PushNoticeNotication.type).
/// </summary>
public enum NoticePositionConstants
{
    REFRESH = 1,
    ALLIANCE_TIP = 2,
    TOASTER = 3,
    ALERT = 4,
    BORADCAST = 5,
}
