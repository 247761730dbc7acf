using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Push 14001, a notice: where it shows (NoticePositionConstants), what it is, and its values.
    /// </summary>
    public class PushNoticeServerVO
    {
        public int type;
        public string id;
        public Dictionary<string, object> args;
    }
}
