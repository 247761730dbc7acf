using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13502, the equipment the player wears: the power of each piece, by its slot.
    /// </summary>
    public class EquipmentOnListServerVO
    {
        public Dictionary<string, long> power;
    }
}
