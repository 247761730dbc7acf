/// <summary>
/// 队列类型 (Worker.type).
/// </summary>
public enum WorkerType
{
    /// <summary>
    /// Numbering starts at 1, so 0, the enum's default, names no type.
    /// </summary>
    BUILDING = 1,
    RESEARCH = 2,
    BARRACKS = 3,
    RANGE = 4,
    STABLES = 5,
    CHAIOT = 6,
    HOSPITAL = 7,
    EQUIPMENT = 8,
    MARCH = 9,
    DRAGON_STAGE = 10,
}
