/// <summary>
/// Asks the city to go to the wishing tree.
/// </summary>
public class WishingTreeNotifaction : Notification
{

    public WishingTreeNotifaction(string name) : base(name)
    {
    }
}
