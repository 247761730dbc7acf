/// <summary>
/// Tells the result of the platform sign-in.
/// </summary>
public class SDKNotification : Notification
{
    public const string NAME = "SDKNotification";
    public bool success;

    public SDKNotification(bool success) : base(NAME)
    {
        this.success = success;
    }
}
