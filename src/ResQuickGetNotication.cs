/// <summary>
/// Asks the quick-resource panel to open on an item type.
/// </summary>
public class ResQuickGetNotication : Notification
{
    public const string NAME = "res_quick_get";
    public ItemTypeConstants itemType;

    public ResQuickGetNotication(ItemTypeConstants itemType) : base(NAME)
    {
        this.itemType = itemType;
    }
}
