/// <summary>
/// 队列状态.
/// </summary>
public enum WorkerStatus
{
    BUSY = 1,
}
