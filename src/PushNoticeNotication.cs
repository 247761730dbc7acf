using System.Collections.Generic;

/// <summary>
/// A notice the server pushed: type is where it shows (NoticePositionConstants), id what it
/// is, args its values.
/// </summary>
public class PushNoticeNotication : Notification
{
    public const string NAME = "PushNoticeNotication";
    public int type;
    public string id;
    public Dictionary<string, object> args;

    public PushNoticeNotication(int type, string id, Dictionary<string, object> args) : base(NAME)
    {
        this.type = type;
        this.id = id;
        this.args = args;
    }
}
