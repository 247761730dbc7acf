namespace GKClient
{
    /// <summary>
    /// 提示等级 of an alert; a server error's error_type is read as one of these.
    /// </summary>
    public enum ALERT_LEVEL
    {
        NOTICE = 0,
        WARNING = 1,
        ERROR = 2,
        FORCE_UPGRADE = 3,
    }
}
