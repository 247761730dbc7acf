/// <summary>
/// Asks the city to go to a building slot and open its menu.
/// </summary>
public class GotoSlotNotication : Notification
{
    public const string NAME = "GotoSlotNotication";
    public int slot;

    public GotoSlotNotication(int slot) : base(NAME)
    {
        this.slot = slot;
    }
}
