/// <summary>
/// 任务状态 (ApiTaskVO.status).
/// </summary>
public enum TaskStatus
{
    COMPLETED = 1,
    CLOSED = 2,
}
