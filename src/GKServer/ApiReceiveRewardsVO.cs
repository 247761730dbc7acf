using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// What a claim gave the player: inventory holds the items received, item id to count.
    /// </summary>
    public class ApiReceiveRewardsVO
    {
        public Dictionary<string, int> inventory;
    }
}
