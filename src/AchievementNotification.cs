/// <summary>
/// Tells that the player followed an achievement: {mission type, target type}.
/// </summary>
public class AchievementNotification : Notification
{
    public const string NAME = "AchievementNotification";
    public int[] data;

    public AchievementNotification(int[] data) : base(NAME)
    {
        this.data = data;
    }
}
