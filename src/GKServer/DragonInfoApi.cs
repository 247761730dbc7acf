using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// The player's dragon as the server keeps it (player_dragon); DragonVO.Seed reads it.
    /// </summary>
    public class DragonInfoApi
    {
        public int travel_reward_status;
        public int[][] travel_reward;
        public int touch_cd_end_time;
        public int talk_cd_end_time;
        /// <summary>[[TALENT_ID, STAGE, TALENT_UPGRADE_STATUS, TALENT_ACTIVE_END_TIME]]</summary>
        public long[][] talent;
        public int state;
        public int stage_status;
        public long stage_jw_id;
        public int stage;
        /// <summary>[[skill id, level from 0]]</summary>
        public int[][] skill;
        public int power;
        public string name;
        public int max_friendship;
        public int job_start_time;
        public int job_end_time;
        public int have_summon_rewards;
        public int friendship;
        public int dragon_type;
        public long dragon_id;
        public int exp;
        public int level;
        public Dictionary<string, object> talent_apply_effects;
    }
}
