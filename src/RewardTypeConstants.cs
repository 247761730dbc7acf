/// <summary>
/// 奖励类型 of an AttackMonsterItemVo.
/// </summary>
public enum RewardTypeConstants
{
    ITEM = 1,
}
