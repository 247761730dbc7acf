using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to the dragon requests (13408, 13409): the dragon, the items it changed and, for a claimed journey, the rewards.
    /// </summary>
    public class DragonVO
    {
        public DragonInfoApi player_dragon;
        public Dictionary<string, int> item;
        public ApiReceiveRewardsVO rewards;
    }
}
