/// <summary>
/// 增益子类型
/// </summary>
public enum BuffSubTypeConstants
{
    /// <summary>
    /// Values group by hundreds. Attack and defense share the 400 block as 401 and 402, and the two
    /// title buffs share 1500 as 1501 and 1502.
    /// </summary>
    PEACE_SHIELD = 101,
    GATHERER = 201,
    MARCH_SIZE = 301,
    ATTACK = 401,
    DEFENSE = 402,
    UPKEEP_REDUCTION = 601,
    ANTI_SCOUT = 701,
    FAKE_ARMY = 801,
    MONSTER_ATTACK = 901,
    HERO_XP = 1001,
    WOOD = 1101,
    FOOD = 1201,
    STONE = 1301,
    ORE = 1401,
    TITLE_INC = 1501,
    TITLE_DEC = 1502,
    SKIN_BUFF = 1601,
    DRAGON_BUFF = 1701,
}


/// <summary>
/// 道具显示属性
/// </summary>
public enum ITEM_DISPLAY_ATTR
{
    /// <summary>
    /// This is the only member, and it equals 0, the default value.
    /// </summary>
    BACKPACK = 0,
}


/// <summary>
/// 道具类别
/// </summary>
public enum ItemClassConstants
{
    MATERIAL = 5,
    GEM = 10,
    RUNE = 11,
}


/// <summary>
/// 道具分页
/// </summary>
public enum ItemConstants
{
    /// <summary>
    /// Tab indices start at 0 with HOT.
    /// </summary>
    HOT = 0,
    RESOURCE = 1,
    WAR = 2,
    BUFF = 3,
    OTHER = 4,
}


/// <summary>
/// 道具品质
/// </summary>
public enum ItemQualityConstants
{
    /// <summary>
    /// MIN and MAX alias WHITE and ORANGE, so a loop from MIN to MAX visits every quality. For
    /// values 1 and 6, Enum.ToString may return either alias.
    /// </summary>
    MIN = 1,
    WHITE = 1,
    GREEN = 2,
    BLUE = 3,
    PURPLE = 4,
    RED = 5,
    ORANGE = 6,
    MAX = 6,
}


/// <summary>
/// 道具类型
/// </summary>
public enum ItemTypeConstants
{
    /// <summary>
    /// Codes are grouped by hundreds: 100s are resources, 200s war items, 300s buffs and 400s other
    /// items.
    /// </summary>
    WOOD = 100,
    FOOD = 101,
    STONE = 102,
    ORE = 103,
    WAR_MOVE = 200,
    WAR_MAR_SPUP = 201,
    WAR_MAR_CALL_BACK = 202,
    WAR_50_HP = 203,
    // Item ids, not types: the march bar offers them to speed up its march (ItemProxy's
    // ID_MARCH_SPEED_UP_25 and ID_MARCH_SPEED_UP_50).
    TRAVEL_SHORTEN_XSMALL = 20101,
    TRAVEL_SHORTEN_SMALL = 20102,
    /// <summary>
    /// After the two item ids above, numbering resumes in the 300 block.
    /// </summary>
    BUFF_DEF = 300,
    BUFF_COLLECT_ADD = 301,
    BUFF_MAR_TOP_ADD = 302,
    BUFF_ATT_ADD_20 = 303,
    BUFF_DEF_ADD_20 = 304,
    BUFF_UPK_SUB = 305,
    BUFF_ANTI_INVE = 306,
    BUFF_CAMOUFLAGE = 307,
    BUFF_MON_ATT_BOOST = 308,
    BUFF_XP_BOUNUS = 309,
    UPSPEED_1H = 400,
    PLAYER_ACCOUNT = 401,
    BUILD_MOVE = 402,
}
