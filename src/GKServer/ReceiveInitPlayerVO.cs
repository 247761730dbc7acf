/*
 * Holds the whole player at connect time as public fields with no logic: identity and progress
 * first, then resource stocks, then battle counts. Its progress fields match ApiPlayerConfig's,
 * except that the id and name are player_id and player_name, and it adds dragon_power and
 * forbid_chat_endtime.
 */
using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// The whole player as the server sends it when the game connects; PlayerProxy.Seed reads it.
    /// </summary>
    public class ReceiveInitPlayerVO
    {
        public int player_id;
        public string player_name;
        public int avatar;
        public int level;
        public long power;
        public long exp;
        public int title;
        public int stamina;
        public int stamina_update;
        public int vip_level;
        public int vip_exp;
        public int vip_continu_day;
        public List<int> states;
        public int monster_level;
        public int hero_skill_point;
        public int hero_monster_point;
        public long alliance_id;
        public int alliance_pos;
        public int clan_point;
        public int fte_step;
        public int view_point;
        public int last_view_update_time;
        public int equip_max_slot;
        public int active_rune_group_id;
        public int campsite_action;
        public int campsite_atk_level;
        public int campsite_action_time;
        public int create_time;
        public int levelup_time;
        public long dragon_power;
        public int forbid_chat_endtime;

        /// <summary>
        /// The four resource stocks are long, while gold and silver are int.
        /// </summary>
        public long food;
        public long wood;
        public long stone;
        public long ore;
        public int gold;
        public int silver;

        /// <summary>
        /// ServerResponseOtherPlayerInfo carries this same set of battle counts for other players.
        /// </summary>
        public int attacks_won;
        public int attacks_lost;
        public int defenses_won;
        public int defenses_lost;
        public int scout_count;
        public int troops_killed;
        public int troops_lost;
        public int troops_healed;
        public int traps_detroyed;
        public int traps_lost;
        public int monsters_killed;
    }
}
