namespace GKServer
{
    /// <summary>
    /// The row of a timed quest, sent beside it: its kind and how much help it allows.
    /// </summary>
    public class GDSAllianceTaskVO
    {
        public int type;
        public int limit_help;
    }
}
