namespace GKClient
{
    /// <summary>
    /// One job of the player (a building, research, training, healing or march job) and the
    /// queue it runs in; a worker is busy from start_time to end_time (server seconds).
    /// </summary>
    public class Worker
    {
        public long id;
        public long uid;
        public WorkerType type;
        public int sub_type;
        public WorkerStatus status;
        public int start_time;
        public int end_time;
        public BuildingWorker buildingWorker;
        public MarchWorker marchWorker;

        public bool isBusy
        {
            get { return status == WorkerStatus.BUSY; }
        }

        /// <summary>
        /// Seconds until the job ends; zero or less once it has.
        /// </summary>
        public int Lefttime
        {
            get { return end_time - Settings.ServerTime; }
        }

        public bool IsFinish
        {
            get { return Lefttime <= 0; }
        }
    }
}
