/// <summary>
/// 龙的操作
/// </summary>
internal enum DRAGON_ACTION
{
    /// <summary>
    /// Declared internal, so only this assembly can name these actions; values 0 to 13 are
    /// consecutive.
    /// </summary>
    INCUBATE = 0,
    TOUCH = 1,
    TRAVEL = 2,
    TRAVEL_STOP = 3,
    TALK = 4,
    CLAIM_TRAVEL_REWARD = 5,
    FEED = 6,
    REAR = 7,
    RENAME = 8,
    USE_EXP_INVENTORY = 9,
    USE_STONE_INVENTORY = 10,
    UPGRADE_STAGE = 11,
    APPLY_TALENT = 12,
    UPGRADE_STAGE_CONFIRM = 13,
}


/// <summary>
/// 龙的属性页
/// </summary>
public enum DRAGON_PROP
{
    UPGRADE = 0,
    SKILL = 1,
    TALENT = 2,
}


/// <summary>
/// 龙奖励状态
/// </summary>
public enum DragonRewardItemStatus
{
    /// <summary>
    /// PENDING is 0, the value an unset field holds.
    /// </summary>
    PENDING = 0,
    CLAIMED = 1,
    EXPIRED = 2,
    WAIT = 3,
    PAYMENT = 4,
}


/// <summary>
/// 龙状态
/// </summary>
public enum DragonStatus
{
    NONE = 0,
    EGG = 1,
    IDLE = 2,
    TRAVALING = 3,
    PREPARE = 4,
}


/// <summary>
/// 龙天赋类型
/// </summary>
public enum DragonTalentType
{
    /// <summary>
    /// These are large ids, 610001 to 610003, not small indices, so they cannot index arrays
    /// directly.
    /// </summary>
    HARVEST = 610001,
    GATHERING = 610002,
    DEPOT_PROTECT = 610003,
}


/// <summary>
/// 龙旅行奖励状态
/// </summary>
public enum DragonTravalRewardStatus
{
    /// <summary>
    /// PENDING is 1 here but 0 in DragonRewardItemStatus, so the two enums cannot be swapped by
    /// value.
    /// </summary>
    NONE = 0,
    PENDING = 1,
    CLAIMED = 2,
}
