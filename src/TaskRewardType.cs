/// <summary>
/// 任务奖励类型; the first element of a {type, amount} reward pair. The four resources share
/// ResourceConstants' values, since both kinds of pair go to the same collect animation.
/// </summary>
public enum TaskRewardType
{
    FOOD = 1,
    WOOD = 2,
    STONE = 3,
    ORE = 4,
    GOLD = 5,
    SILVER = 6,
    EXP = 7,
    CLAN = 8,
    ITEM = 9,
    ALLIANCE_GIFT = 10,
    LOYALTY = 11,
    FUND = 12,
}
