/*
 * Holds another player's public view as plain fields: identity, level, power and VIP level, plus
 * the same battle counts as ReceiveInitPlayerVO, but no resources, stamina timer or VIP progress.
 */
namespace GKServer
{
    /// <summary>
    /// Another player as the server shows them (player), read by PlayerProxy.getOtherPlayerInfo.
    /// </summary>
    public class ServerResponseOtherPlayerInfo
    {
        public int player_id;
        public long alliance_id;
        public string player_name;
        public int level;
        public int title;
        public long exp;
        public int stamina;
        public int avatar;
        public long power;
        public int vip_level;
        public int clan_point;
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
