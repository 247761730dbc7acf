/// <summary>
/// 建筑类型 under its older names; the same numbers as BuildingConstants.
/// </summary>
public enum BuildingTypes
{
    TYPE_FARM = BuildingConstants.FARM,
    TYPE_CAMP = BuildingConstants.LOGGINGCAMP,
    TYPE_QUARRY = BuildingConstants.QUARRY,
    TYPE_MINE = BuildingConstants.MINE,
}
