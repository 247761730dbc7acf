/// <summary>
/// 任务类型 (TaskGDS.mission_type); TaskProxy routes a quest to its target by this value.
/// </summary>
public enum MissionType
{
    UPGRADE_BUILDING = 1,
    TRAIN_UNITS = 2,
    TRAIN_TRAP = 3,
    RESEARCH_TECHNOLOGY = 4,
    ACHIEVEMENT_UPGRADE_TECHNOLOGY = 5,
    MONSTER_ATTACK = 6,
    HERO_UPGRADE = 7,
    COIN_BATTLE = 8,
    CASTLE_VICTORY = 9,
    JOIN_ALLIANCE = 10,
    RESOURCE_PRODUCTION = 11,
    RESOURCE_COLLECT = 12,
    WALL_DEFENSE = 13,
    MAP_SCOUT = 14,
    BOSS_ATTACK = 15,
    BUILD_BUILDING = 16,
    SPEED_UP = 17,
    BUY_ITEM = 18,
    OPEN_BUFF = 19,
    WISH = 20,
    BUFF_USE_ITEM = 21,
    ATTACK_CAMP = 22,
}
