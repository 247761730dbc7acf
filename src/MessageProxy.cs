using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// The player's mail: how many are unread, and the links in a message to a place on the map.
/// </summary>
public class MessageProxy : Proxy
{
    public new const string NAME = "MessageProxy";

    /// <summary>
    /// Unread messages by message type, as the server counts them.
    /// </summary>
    public Dictionary<int, int> unreadCounts = new Dictionary<int, int>();

    public MessageProxy() : base(NAME, null)
    {
    }

    public static MessageProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as MessageProxy; }
    }

    public int GetAllUnReadMessageCount()
    {
        int count = 0;
        foreach (int n in unreadCounts.Values)
        {
            count += n;
        }
        return count;
    }

    /// <summary>
    /// Closes the mail and shows that cell of the current kingdom's map.
    /// </summary>
    public void LinkToMapCoord(int x, int y)
    {
        GKFrameManager.Instance.Hide("messagedialog");
        SendNotification(new SearchMapNotification(x, y, GKGameVO.kid, true, false));
    }

    /// <summary>
    /// Tells the views that show rallies to read them again.
    /// </summary>
    public void NotifyRallyInfo()
    {
        SendNotification(new RallyStatusNotication("update_rally_notification", null, null));
    }
}
