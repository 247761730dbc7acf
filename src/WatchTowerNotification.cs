/// <summary>
/// Tells the watch tower of an attack on the player.
/// </summary>
public class WatchTowerNotification : Notification
{
    public WatchTowerAttackVO watchtower_notify_attack;

    public WatchTowerNotification(string name, WatchTowerAttackVO watchtower_notify_attack) : base(name)
    {
        this.watchtower_notify_attack = watchtower_notify_attack;
    }
}
