/// <summary>
/// 联盟科技类型
/// </summary>
public enum ALLIANCE_TECH_TYPE
{
    production = 1,
    battle = 2,
    other = 3,
}


/// <summary>
/// 联盟科技状态
/// </summary>
public enum ALLIANCE_TECH_STATUS
{
    /// <summary>
    /// Both enums here start at 1, so 0 is not a defined member.
    /// </summary>
    normal = 1,
    research = 2,
    researching = 3,
}
