namespace GKServer
{
    /// <summary>
    /// Push 14004, a timed quest changed (done, or closed): its kind of list (TaskType), the quest
    /// and its row.
    /// </summary>
    public class TimeTaskPushServerVO
    {
        public int type;
        public ApiAllianceTaskVO task;
        public GDSAllianceTaskVO gds;
    }
}
