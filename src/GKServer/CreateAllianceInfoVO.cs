namespace GKServer
{
    /// <summary>
    /// Reply to 16003: the new alliance and the founder's state.
    /// </summary>
    public class CreateAllianceInfoVO
    {
        public ApiAllianceVO alliance;
        public ApiPlayerConfig player_config;
    }
}
