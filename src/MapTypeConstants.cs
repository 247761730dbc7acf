/// <summary>
/// 地图格子类型 (MapCellVO.obj_type).
/// The resources run 4 to 8: the resource-level table ID is obj_type - 3, the ResourceConstants
/// value (FOOD 1 ... GOLD 5). Type 3 is the monster (MonsterProxy.isMonsterDeath).
/// </summary>
public enum MapTypeConstants
{
    NONE = 0,
    CITY = 1,
    RESIDE = 2,
    MONSTER = 3,
    FOOD = 4,
    WOOD = 5,
    STONE = 6,
    ORE = 7,
    GOLD = 8,
    THRONE = 9,
    ALLIANCE_BUILDING = 10,
}
