namespace GKServer
{
    /// <summary>
    /// Reply to 16004, 16005, 16006 and 16009: the alliance after a change and the gold it cost.
    /// </summary>
    public class AllianceChangeVO
    {
        public ApiAllianceVO alliance;
        public ApiResourceVO player_resource;
    }
}
