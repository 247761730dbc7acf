using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13197, the wheel's second jackpot opened: the items and resources it changed.
    /// </summary>
    public class ActiveWheelGame2ndJackpotVO
    {
        public Dictionary<string, int> item;
        public ApiResourceVO player_resource;
    }
}
