namespace GKServer
{
    /// <summary>
    /// The player's resources after a request that changed them (player_resource).
    /// </summary>
    public class ApiResourceVO
    {
        public long food;
        public long wood;
        public long stone;
        public long ore;
        public int gold;
        public int silver;
    }
}
