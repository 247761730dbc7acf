/// <summary>
/// Tells the chat of a change in its channels; isFirst when it is the first time.
/// </summary>
public class ChatNotification : Notification
{
    public bool isFirst;

    public ChatNotification(string name, bool isFirst) : base(name)
    {
        this.isFirst = isFirst;
    }
}
