using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 16018 and 16019: every title of the alliance, title number to the player holding it.
    /// </summary>
    public class AllianceTitlesVO
    {
        public Dictionary<string, long> title_list;
    }
}
