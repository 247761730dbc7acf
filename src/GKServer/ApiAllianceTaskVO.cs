namespace GKServer
{
    /// <summary>
    /// One timed quest (personal, alliance or VIP) in its slot: status (TaskStatus) and place.
    /// </summary>
    public class ApiAllianceTaskVO
    {
        public int status;
        public int pos;
    }
}
