namespace GKServer
{
    /// <summary>
    /// Reply to 16060: the cell of the alliance leader's city.
    /// </summary>
    public class AllianceLeaderPosServerVO
    {
        public int x;
        public int y;
    }
}
