/// <summary>
/// Tells that the window with this ID closed.
/// </summary>
public class CloseWindowNotication : Notification
{
    public const string NAME = "CloseWindowNotication";
    public string ID;

    public CloseWindowNotication(string id) : base(NAME)
    {
        this.ID = id;
    }
}
