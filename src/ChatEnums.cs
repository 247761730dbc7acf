/// <summary>
/// 黑名单频道
/// </summary>
public enum BLACK_LIST_CHANNEL
{
    /// <summary>
    /// NONE is 0, the value any field of these enums holds before it is set.
    /// </summary>
    NONE = 0,
    MESSAGE = 1,
    ALLIANCE = 2,
}


/// <summary>
/// 黑名单子频道
/// </summary>
public enum BLACK_LIST_SUBCHANNEL
{
    NONE = 0,
    ALLIANCE_PLAYER = 1,
    ALLIANCE_ALL = 2,
}


/// <summary>
/// 聊天类型
/// </summary>
public enum CHAT_TYPE
{
    NONE = -1,
    SYSTEM = 0,
    KINGDOM = 1,
    ALLIANCE = 2,
    GROUP = 3,
    PLAYER = 4,
    ALLIANCE_DYNAMIC = 5,
    CROSS = 6,
    /// <summary>
    /// MAXCOUNT is 7, one past CROSS and equal to the number of types from SYSTEM onward; NONE sits
    /// below them at -1.
    /// </summary>
    MAXCOUNT = 7,
}


/// <summary>
/// iOS 输入框类型
/// </summary>
public enum IOSInputType
{
    KINGDOM_CHAT_INPUT = 0,
    ALLIANCE_CHAT_INPUT = 1,
    MESSAGE_INPUT = 2,
}
