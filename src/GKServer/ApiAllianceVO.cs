namespace GKServer
{
    /// <summary>
    /// An alliance as the server sends it (alliance).
    /// </summary>
    public class ApiAllianceVO
    {
        public long id;
        public string name;
        public string tag;
        public string icon;
        public string lang;
    }
}
