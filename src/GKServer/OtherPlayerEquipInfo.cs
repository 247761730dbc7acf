using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// The equipment another player wears (equip), read by PlayerProxy.setOtherPlayerEquipInfo.
    /// </summary>
    public class OtherPlayerEquipInfo
    {
        public List<object> equip_list;
    }
}
