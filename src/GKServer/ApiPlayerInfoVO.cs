using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// A player as the player info screen shows them, filled by PlayerProxy from the player's own state or from the server's answer about another player.
    /// </summary>
    public class ApiPlayerInfoVO
    {
        public int id;
        public long alliance_id;
        public string name;
        public int level;
        public int title;
        public long totalEXP;
        public long currentEXP;
        public long totalStamina;
        public int currentStamina;
        public int avatar;

        public string power;
        public string vip;
        public string kills;
        public string loyalty;

        public long LordPower;
        public long TroopPower;
        public long BuildingPower;
        public long SciencePower;
        public long TrapPower;
        public long EquipmentPower;
        public long DragonPower;
        public long TotalPower;

        public int battles_won;
        public int battles_lost;
        public int attacks_won;
        public int attacks_lost;
        public int defenses_won;
        public int defenses_lost;
        public int victory_rate;
        public int scout_count;
        public int troops_killed;
        public int troops_lost;
        public int troops_healed;
        public int traps_detroyed;
        public int traps_lost;
        public int monsters_killed;
        public List<object> equip_list;
    }
}
