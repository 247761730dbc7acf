namespace GKServer
{
    /// <summary>
    /// Reply to 13802, a rune group made active.
    /// </summary>
    public class ActivePlayerRuneServerVO
    {
        public ApiPlayerConfig player_config;
    }
}
