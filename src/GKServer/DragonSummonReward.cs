namespace GKServer
{
    /// <summary>
    /// One day of the dragon's seven-day gift: rewards rows [type, id, count] and whether it is paid or claimed.
    /// </summary>
    public class DragonSummonReward
    {
        public int[][] rewards;
        public int reward_status;
    }
}
