namespace GKServer
{
    /// <summary>
    /// Reply to 16021 and 13109: the player's state after joining.
    /// </summary>
    public class AllianceJoinResponseVO
    {
        public ApiPlayerConfig player_config;
    }
}
