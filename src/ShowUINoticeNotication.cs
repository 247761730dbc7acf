/// <summary>
/// Asks the alliance pages to show (or hide) their new-content marks.
/// </summary>
public class ShowUINoticeNotication : Notification
{
    public const string NAME = "ShowUINoticeNotication";
    public bool show;

    public ShowUINoticeNotication(bool show) : base(NAME)
    {
        this.show = show;
    }
}
