/// <summary>
/// 联盟建筑状态.
/// </summary>
public enum AllianceBuildingStatus
{
    NORMAL = 0,
    BUILDING = 1,
    REPAIRING = 2,
    BE_ATTACK = 3,
}
