/// <summary>
/// Asks for the toaster of a finished job; id names what finished.
/// </summary>
public class ShowToasterNotification : Notification
{
    public string id;

    public ShowToasterNotification(string name, string id) : base(name)
    {
        this.id = id;
    }
}
