using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13604: the running events.
    /// </summary>
    public class ActivityListServerVO
    {
        public List<ActivityVO> list;
    }
}
