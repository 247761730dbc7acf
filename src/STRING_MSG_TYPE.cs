/// <summary>
/// 联盟动态消息类型, the first field of a system chat line; JOIN to IMPEACH read the texts
/// alliance.dynamic1 to alliance.dynamic5.
/// </summary>
public enum STRING_MSG_TYPE
{
    JOIN = 1,
    LEAVE = 2,
    KICK_OUT = 3,
    DEMOTE = 4,
    IMPEACH = 5,
    APPOINT = 6,
    CANCEL = 7,
    ALLIANCE_BUILDING = 8,
    ALLIANCE_BUILDING_MOVE = 9,
    ALLIANCE_BUILDING_PLACE = 10,
    ALLIANCE_BUILDING_REMOVE = 11,
}
