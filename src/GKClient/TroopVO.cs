using System.Collections.Generic;

namespace GKClient
{
    /// <summary>
    /// A troop type the player has (type_id, a UnitsGDS ID) with its count, the count the march
    /// screen recommends and the count the player's saved setting asks for.
    /// </summary>
    public class TroopVO
    {
        public int type_id;
        public int count;
        public int recommendMarchCount;
        public int settingCount;
        public Dictionary<CostConstants, long> cost = new Dictionary<CostConstants, long>();

        /// <summary>
        /// What one troop of this type carries.
        /// </summary>
        public int Load
        {
            get
            {
                UnitsGDS gds = GDSManager.Instance.unitsGDS.Find(u => u.ID == type_id);
                return gds != null ? gds.LOAD : MarchConstants.DEFAULT_LOAD;
            }
        }
    }
}
