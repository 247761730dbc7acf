using System.Collections.Generic;

namespace GKClient
{
    /// <summary>
    /// What a map cell holds beyond its kind: a monster's hp and stay (start_time to end_time), or
    /// a gathering march's troops (type id to count), load and speed (speed_base before buffs), and
    /// the resource field's amounts (res_total, res_amount gathered, res_amount_got brought home).
    /// </summary>
    public class MapCellExtraInfoVO
    {
        public int hp;
        public int start_time;
        public int end_time;
        public int total;
        public int load;
        public int speed;
        public int speed_base;
        public int res_total;
        public int res_amount;
        public int res_amount_got;
        public Dictionary<string, int> troops;
    }
}
