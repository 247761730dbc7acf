/// <summary>
/// 联盟建筑类型
/// </summary>
public enum AllianceBuildingType
{
    /// <summary>
    /// RESOOURCE_SITE is -1, outside the positive range 1 to 3 used by the other building kinds.
    /// </summary>
    RESOOURCE_SITE = -1,
    CITY = 1,
    FLAG = 2,
    TOWER = 3,
}


/// <summary>
/// 联盟帮助类型
/// </summary>
public enum AllianceHelpTypeConstants
{
    /// <summary>
    /// Numbering starts at 0 here, while the other enums in this file start at 1.
    /// </summary>
    BUILDING = 0,
    RESEARCH = 1,
    HOSPITAL = 2,
    CASTLE_FIRE = 3,
}


/// <summary>
/// 联盟任务类型
/// </summary>
public enum AllianceTaskType
{
    /// <summary>
    /// Values 1 to 7 are consecutive, so range checks can compare the integers directly.
    /// </summary>
    BASE_QUEST = 1,
    NORMAL_QUEST = 2,
    UNUSUAL_QUEST = 3,
    RARE_QUEST = 4,
    EXPERTS_QUEST = 5,
    MASTER_QUEST = 6,
    EPIC_QUEST = 7,
}


/// <summary>
/// 联盟提示类型
/// </summary>
public enum AllianceTipConstants
{
    RALLY = 1,
    HELP = 2,
    MEMBER = 3,
    GIFT = 4,
    COMMENTS = 5,
    BUILDING = 6,
}


/// <summary>
/// 首次行为
/// </summary>
public enum FIRST_ATTR
{
    JOIN_ALLIANCE = 1,
    /// <summary>
    /// Value 2 is unassigned; OPEN_ALLIANCE is 3.
    /// </summary>
    OPEN_ALLIANCE = 3,
}


/// <summary>
/// 任务大类
/// </summary>
public enum GLOBALTaskType
{
    ALLIANCE_QUEST = 1,
    PERSONAL_QUEST = 2,
    VIP_QUEST = 3,
}
