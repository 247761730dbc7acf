using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13196, one spin of the wheel: the items and resources it changed.
    /// </summary>
    public class PlayWheelGameVO
    {
        public Dictionary<string, int> item;
        public ApiResourceVO player_resource;
    }
}
