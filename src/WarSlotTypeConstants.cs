/// <summary>
/// 出征槽位类型.
/// </summary>
public enum WarSlotTypeConstants
{
    ATTACK_MONSTER_SLOT = 1,
}
