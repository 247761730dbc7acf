/// <summary>
/// 任务分类 (TaskGDS.classification).
/// </summary>
public enum TaskClassification
{
    RECOMMEND = 1,
}
