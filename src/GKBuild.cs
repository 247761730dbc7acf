/// <summary>
/// build版本控制
/// </summary>
public class GKBuild
{
    /// <summary>
    /// Fixed build and game version strings used as constants.
    /// </summary>
    public const string BUILD = "1.0";
    public const string GAME_VERSION = "1.0";
}
