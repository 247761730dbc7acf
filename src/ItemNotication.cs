using System.Collections.Generic;
using GKClient;

/// <summary>
/// Tells that the player's stock of an item changed, or which items (id to count) a combine gave.
/// </summary>
public class ItemNotication : Notification
{
    public ItemVO item;
    public Dictionary<string, int> inventory;

    public ItemNotication(string name, ItemVO item) : base(name)
    {
        this.item = item;
    }

    public ItemNotication(string name, Dictionary<string, int> inventory) : base(name)
    {
        this.inventory = inventory;
    }
}
