using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// Reply to 13410: the seven days of the dragon's gift and the pack that unlocks them.
    /// </summary>
    public class DragonSevenDaysReward
    {
        public List<DragonSummonReward> summon_rewards;
        public List<IapGDS> iap_cfg;
    }
}
