/// <summary>
/// Tells of a fatal client error; err is its text.
/// </summary>
public class GKSystemNotification : Notification
{
    public const string NAME = "SYSTEM_ERROR_MSG";
    public string err;

    public GKSystemNotification(string err) : base(NAME)
    {
        this.err = err;
    }
}
