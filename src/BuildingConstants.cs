/// <summary>
/// 建筑类型
/// </summary>
public enum BuildingConstants
{
    /// <summary>
    /// Negative values mark cells that hold no building. Real building kinds run from 1 to 21
    /// without gaps.
    /// </summary>
    NONE = -2,
    GROUND = -1,
    CASTLE = 1,
    WALLS = 2,
    WATCHTOWER = 3,
    DEPOT = 4,
    BARRACKS = 5,
    STABLES = 6,
    RANGE = 7,
    CHARIOT = 8,
    MARKET = 9,
    EMBASSY = 10,
    BLACKSMITH = 11,
    HALLOFWAR = 12,
    DRILLGROUNDS = 13,
    COLLEGE = 14,
    HOSPITAL = 15,
    FARM = 16,
    LOGGINGCAMP = 17,
    QUARRY = 18,
    MINE = 19,
    MILITARYTENT = 20,
    MIRACLE = 21,
}


/// <summary>
/// 建筑状态
/// </summary>
public enum BuildingState
{
    /// <summary>
    /// NORMAL is 0, so a BuildingState field that was never set reads as NORMAL.
    /// </summary>
    NORMAL = 0,
    Idle = 1,
    Building = 2,
}


/// <summary>
/// 建筑操作类型
/// </summary>
public enum BuildingSubType
{
    CREATE = 1,
    LEVELUP = 2,
    DESTROY = 3,
}


/// <summary>
/// 消耗类型
/// </summary>
public enum CostConstants
{
    /// <summary>
    /// Each resource cost has a heal counterpart 5 higher, for example COST_FOOD 1 and
    /// COST_FOOD_HEAL 6. The item costs pair 2 apart: COST_ITEM 10 with COST_ITEM_HEAL 12.
    /// </summary>
    COST_TIME = 0,
    COST_FOOD = 1,
    COST_WOOD = 2,
    COST_STONE = 3,
    COST_ORE = 4,
    COST_TIME_HEAL = 5,
    COST_FOOD_HEAL = 6,
    COST_WOOD_HEAL = 7,
    COST_STONE_HEAL = 8,
    COST_ORE_HEAL = 9,
    COST_ITEM = 10,
    COST_ITEM_2 = 11,
    COST_ITEM_HEAL = 12,
    COST_ITEM_2_HEAL = 13,
}


/// <summary>
/// 队列类型
/// </summary>
public enum HelperConstants
{
    NONE = 0,
    BUILDING = 1,
    RESEARCH = 2,
    TRAIN = 3,
    MARCH = 4,
    EQUIPMENT = 5,
    HOSPITAL = 6,
    TRAP = 7,
    /// <summary>
    /// MAX equals the number of members from NONE to TRAP, so it can bound loops or size arrays.
    /// </summary>
    MAX = 8,
}


/// <summary>
/// 城市状态
/// </summary>
public enum CityStatesConstants
{
    NONE = -1,
    WARNING = 1,
    BURNING = 2,
    PROTECT = 3,
    REINFORCE_TROOPS = 4,
    REINFORCE_RES = 5,
    /// <summary>
    /// Values jump from 5 to 24; nothing in between is defined.
    /// </summary>
    CITY_FINISH_NEW_USER_PROTECT = 24,
}


/// <summary>
/// 书签类型
/// </summary>
public enum BookMarkType
{
    /// <summary>
    /// ALL is -1, outside the real categories 0 to 2.
    /// </summary>
    ALL = -1,
    FAVORITE = 0,
    FRIEND = 1,
    ENEMIES = 2,
}
