/// <summary>
/// 场景状态. city is the same state as CITY under its older spelling.
/// </summary>
public enum SceneState
{
    CITY = 1,
    city = CITY,
    MAP = 2,
    WORLD = 3,
}
