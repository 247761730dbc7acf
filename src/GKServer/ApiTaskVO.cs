namespace GKServer
{
    /// <summary>
    /// One of the player's main quests: the quest now open, the finished one whose prize waits, its type, status (TaskStatus) and place.
    /// </summary>
    public class ApiTaskVO
    {
        public TaskGDS current_gds;
        public TaskGDS prize_gds;
        public int type;
        public int status;
        public int pos;
    }
}
