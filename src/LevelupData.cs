/// <summary>
/// A level-up waiting to be shown: the player's (obj is the new level) or the dragon's (obj is
/// the DragonVO).
/// </summary>
public class LevelupData
{
    public enum LEVELUP_TYPE
    {
        Player,
        Dragon,
    }

    /// <summary>
    /// LEVELUP_TYPE under its other spelling.
    /// </summary>
    public static class LevelupType
    {
        public const LEVELUP_TYPE PLAYER = LEVELUP_TYPE.Player;
    }

    public LEVELUP_TYPE type;
    public object obj;

    public LevelupData(LEVELUP_TYPE type, object obj)
    {
        this.type = type;
        this.obj = obj;
    }
}
