/// <summary>
/// 限时任务类型; the same numbers as GLOBALTaskType.
/// </summary>
public enum TaskType
{
    ALLIANCE = GLOBALTaskType.ALLIANCE_QUEST,
    USER = GLOBALTaskType.PERSONAL_QUEST,
    VIP = GLOBALTaskType.VIP_QUEST,
}
