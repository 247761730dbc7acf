using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13302: one kind of timed quests with their rows, and when the list is next refreshed.
    /// </summary>
    public class TimeTaskListServerVO
    {
        public List<ApiAllianceTaskVO> list;
        public List<GDSAllianceTaskVO> gds_list;
        public int refresh_time;
    }
}
