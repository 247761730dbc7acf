/// <summary>
/// Asks to enter or leave the world list.
/// </summary>
public class WorldNotication : Notification
{

    public WorldNotication(string name) : base(name)
    {
    }
}
