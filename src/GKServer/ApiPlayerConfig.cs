/*
 * Holds the player fields of a player_config reply as public fields with no logic. It carries the
 * same progress fields as ReceiveInitPlayerVO, but names the player's id and name plainly and adds
 * status, with no resources or battle counts.
 */
using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// The player's state after a request that changed it (player_config); PlayerProxy.SeedConfig reads it.
    /// </summary>
    public class ApiPlayerConfig
    {
        public int id;
        public string name;
        public int level;
        public long power;
        public long exp;
        public int title;
        public int avatar;
        public int stamina;
        public int stamina_update;
        public int vip_level;
        public int vip_exp;
        public int vip_continu_day;
        public int status;
        /// <summary>
        /// A list field, so states stays null until a reader sets it, while the number fields start
        /// at 0.
        /// </summary>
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
    }
}
