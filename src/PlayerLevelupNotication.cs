/// <summary>
/// Tells that the player reached level to, or asks to show the next queued level-up.
/// </summary>
public class PlayerLevelupNotication : Notification
{
    public const string PLAYER_LEVELUP = "player_levelup";
    public const string CHECK_NEXT_LEVELUP = "check_next_levelup";
    public int to;

    public PlayerLevelupNotication(string name, int to) : base(name)
    {
        this.to = to;
    }
}
