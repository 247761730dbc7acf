using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 16023: the alliances the player has applied to, alliance id to application id.
    /// </summary>
    public class PlayerAllianceAppliedResponseVO
    {
        public Dictionary<string, long> list;
    }
}
