/// <summary>
/// Asks to show the name of the kingdom the map moved into.
/// </summary>
public class TransferIconNotification : Notification
{
    public const string NAME = "TransferIconNotification";
    public string text;

    public TransferIconNotification(string text) : base(NAME)
    {
        this.text = text;
    }
}
