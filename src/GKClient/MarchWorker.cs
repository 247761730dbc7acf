namespace GKClient
{
    /// <summary>
    /// The march of a worker: where it sets out from (start_x, start_y), where it goes (end_x,
    /// end_y) and, for a rally member, the job of the rally it marches with.
    /// </summary>
    public class MarchWorker
    {
        public int start_x;
        public int start_y;
        public int end_x;
        public int end_y;
        public long rally_job_id;
    }
}
