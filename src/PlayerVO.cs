using System.Collections.Generic;

/// <summary>
/// The player's own state as the server last sent it (PlayerProxy seeds and reads it), or a
/// player found by a search (id, name, power and avatar only).
/// </summary>
public class PlayerVO
{
    public int id;
    public string name;
    public int avatar;
    public int level;
    public long totalExp;
    public int levelupTime;
    public int createTime;
    public int status;
    public List<int> states;
    public int title;
    public int vip;
    public int vip_exp;
    public int vip_continu_day;
    public int fte_step;

    public long power;
    public long dragonPower;
    public long food;
    public long wood;
    public long stone;
    public long ore;
    public int gold;
    public int silver;
    public int loyalty;

    public long allianceID;
    public int alliancePos;
    public int activeRuneID;
    public int equip_max_slot;

    public int stamina;
    public int staminaTime;
    public int skillPointNormal;
    public int skillPointMonster;
    public int monsterLevel;
    public int campsite_action;
    public int campsite_action_time;
    public int campsite_atk_level;
    public int currentViewPoint;
    public int last_view_update_time;

    public int attacks_won;
    public int attacks_lost;
    public int defenses_won;
    public int defenses_lost;
    public int scout_count;
    public int monsters_killed;
    public int troops_killed;
    public int troops_lost;
    public int troops_healed;
    public int traps_detroyed;
    public int traps_lost;
}
