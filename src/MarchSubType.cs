/// <summary>
/// 行军子类型 (Worker.sub_type of a march).
/// </summary>
public enum MarchSubType
{
    /// <summary>
    /// The explicit numbers are what sub_type holds, so renumbering a member changes which marches
    /// match it.
    /// </summary>
    ATTACK = 1,
    BACK = 2,
    REINFORCE = 3,
    RESOURCEHELP = 4,
    SPY = 5,
    GATHER = 6,
    RESIDE = 7,
    REINFORCE_RESIDE = 8,
    RALLY_STARTUP = 9,
    RALLY_JOIN = 10,
    RALLY_ATTACK_MASTER = 11,
    RALLY_ATTACK_SLAVE = 12,
    RALLY_ATTACK_DONE = 13,
    RALLY_RESIDE = 14,
    BUILD_FOG_TOWER = 15,
}
