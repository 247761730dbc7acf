using GKClient;

/// <summary>
/// Tells that the player's stock of an item changed.
/// </summary>
public class ItemNotication : Notification
{
    public ItemVO item;

    public ItemNotication(string name, ItemVO item) : base(name)
    {
        this.item = item;
    }
}
