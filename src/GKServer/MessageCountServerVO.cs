using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13701: unread mail, message type to count.
    /// </summary>
    public class MessageCountServerVO
    {
        public Dictionary<string, int> unread_count;
    }
}
