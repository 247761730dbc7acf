/// <summary>
/// 装备类别
/// </summary>
public enum EquipClassConstants
{
    /// <summary>
    /// Ids step by 100 from 7101 to 7601, one id per class.
    /// </summary>
    MACE = 7101,
    HELMET = 7201,
    ARMOR = 7301,
    LEGGINGS = 7401,
    BOOTS = 7501,
    RING = 7601,
}


/// <summary>
/// 装备主类型
/// </summary>
public enum EquipMainTypeConstants
{
    NORMAL = 0,
    ACTIVITY = 1,
    SUIT = 2,
    PLAYER = 3,
}


/// <summary>
/// 装备部位
/// </summary>
public enum EquipTypeConstants
{
    /// <summary>
    /// Slots start at 1, so 0 names no slot.
    /// </summary>
    WEAPONS = 1,
    HELMETS = 2,
    ARMORS = 3,
    ARMOR_SET = 4,
    FOOT_ARMOR = 5,
    ACCESSORIES = 6,
}
