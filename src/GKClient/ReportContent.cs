using System.Collections.Generic;

namespace GKClient
{
    /// <summary>
    /// A battle report: the attacker (A) and the defender (D) with their cities, losses, troops
    /// and bonuses; for an attack on a barbarian camp, the camp's level and place (x, y).
    /// </summary>
    public class ReportContent
    {
        public string attackername;
        public int attackerico;
        public int aCityX;
        public int aCityY;
        public int attack_throne_title_type;
        public long aLostPower;
        public long totalATroops;
        public long woundedATroops;
        public long killedATroops;
        public long survivedATroops;
        public long lostATraps;
        public string troopAttackBoostA;
        public string troopDDefenseBoostA;
        public Dictionary<string, float> attackerBonus;

        public string defendername;
        public int defenderico;
        public int dCityX;
        public int dCityY;
        public int defence_throne_title_type;
        public long dLostPower;
        public long totalDTroops;
        public long woundedDTroops;
        public long killedDTroops;
        public long survivedDTroops;
        public long lostDTraps;
        public string troopAttackBoostD;
        public string troopDDefenseBoostD;
        public Dictionary<string, float> defenderBonus;

        public int campsite_level;
        public int x;
        public int y;

        /// <summary>
        /// The defender is a barbarian camp, which has a level.
        /// </summary>
        public bool IsCampsite
        {
            get { return campsite_level > 0; }
        }

        public List<ReportBonus> GetReportBonus(bool isAttacker)
        {
            return ReportBonusList.Build(isAttacker ? attackerBonus : defenderBonus);
        }
    }
}
