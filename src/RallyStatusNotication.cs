/// <summary>
/// Tells of a change in a rally or in the alliance; text holds the pieces of its message.
/// </summary>
public class RallyStatusNotication : Notification
{
    public string[] text;
    public string resString;

    public RallyStatusNotication(string name, string[] text, string resString) : base(name)
    {
        this.text = text;
        this.resString = resString;
    }
}
