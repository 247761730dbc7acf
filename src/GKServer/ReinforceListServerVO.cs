using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13033: the troops other players keep in the player's embassy.
    /// </summary>
    public class ReinforceListServerVO
    {
        public List<EmbassyReinforceVO> list;
    }
}
