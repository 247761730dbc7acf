using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 16002: an alliance, its titles and, for the player's own, how many applications and comments wait.
    /// </summary>
    public class AllianceInfoResponseVO
    {
        public ApiAllianceVO alliance;
        public Dictionary<string, long> title_list;
        public int apply_count;
        public int comment_count;
    }
}
