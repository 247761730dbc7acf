/// <summary>
/// Tells that the player's buffs changed.
/// </summary>
public class BuffNotication : Notification
{

    public BuffNotication(string name, object body) : base(name, body)
    {
    }
}
