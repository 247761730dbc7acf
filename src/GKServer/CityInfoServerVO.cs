using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13001: the player's city, its buildings and troops, and the player's workers.
    /// </summary>
    public class CityInfoServerVO
    {
        public CityVO city;
        public List<GKClient.Worker> workers;
    }
}
