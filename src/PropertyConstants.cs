/// <summary>
/// 属性类型, the effects that buildings, research, items, titles and the dragon add to; the
/// comparer for it is in PropertyConstantsComparer.cs.
/// </summary>
public enum PropertyConstants
{
    BUILDING_SPEED = 1,
    BUILDING_FREESPEED = 2,
    RESOURCE_GETHERING_SPEED = 3,
    REINFORCE_TOTAL = 4,
    HERO_MARCH_SPEED = 5,
    HERO_MAX_STAMINA = 6,
    HERO_STAMINA_COST = 7,
    HERO_STAMINA_RECOVERY = 8,
    HERO_ATTACK_STREAK = 9,
    FOG_TOWER_VIEWRANGE = 10,
    FOG_TOWER_HP = 11,
    FOG_TOWER_LIFE = 12,
    FULL_MAP_VIEW = 13,
    TITLE_BONUS = 14,
    GEM_FUSE_SUCCESS = 15,
}
