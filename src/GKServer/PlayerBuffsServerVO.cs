using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13112: the player's buffs (one per sub type) with their state and end.
    /// </summary>
    public class PlayerBuffsServerVO
    {
        public List<BuffVO> buffs;
    }
}
