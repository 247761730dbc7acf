/*
 * Names data tables by string keys, each equal to its constant's name, and picks the localization
 * table for the current language. GDS_language appends the prefix from LanguageManager to the
 * localization key. isMatchLang uses that result to reject another language's localization table
 * while accepting every name that does not contain the localization key.
 */
using UnityEngine;


public class GDS {

	public const string GDS_buffs = "GDS_buffs";
	public const string GDS_building_levels = "GDS_building_levels";
	public const string GDS_buildings = "GDS_buildings";
	public const string GDS_hero = "GDS_hero";
	public const string GDS_hero_attack_streak = "GDS_hero_attack_streak";
	public const string GDS_items = "GDS_items";
	public const string GDS_localization = "GDS_localization";
	public const string GDS_monster = "GDS_monster";
	public const string GDS_research = "GDS_research";
	public const string GDS_research_levels = "GDS_research_levels";
	public const string GDS_resource_levels = "GDS_resource_levels";
	public const string GDS_resources = "GDS_resources";
	public const string GDS_scoutCost = "GDS_scoutCost";
	public const string GDS_skill = "GDS_skill";
	public const string GDS_skill_levels = "GDS_skill_levels";
	public const string GDS_store = "GDS_store";
	public const string GDS_time_reso_begold = "GDS_time_reso_begold";
	public const string GDS_units_levels = "GDS_units_levels";
	public const string GDS_wishtree = "GDS_wishtree";
	public const string GDS_alliance_store = "GDS_alliance_store";
	public const string GDS_vip_service = "GDS_vip_service";
	public const string GDS_vip_cwlogin_point = "GDS_vip_cwlogin_point";
	public const string GDS_alliance_mission = "GDS_alliance_mission";
	public const string GDS_gameconfig = "GDS_gameconfig";
	public const string GDS_alliance_gift_level = "GDS_alliance_gift_level";
	public const string GDS_view_config = "GDS_view_config";
    public const string GDS_filter_char = "GDS_filter_char";
    public const string GDS_equip_class = "GDS_equip_class";

	public const string GDS_equip = "GDS_equip";
    public const string GDS_equip_material = "GDS_equip_material";

    public const string GDS_equip_set = "GDS_equip_set";
    public const string GDS_equip_gem = "GDS_equip_gem";

    public const string GDS_field_building = "GDS_field_building";
    public const string GDS_merchant = "GDS_merchant";
    public const string GDS_adviser = "GDS_adviser";
    public const string GDS_iap_random = "GDS_iap_random";

    public const string GDS_chest = "GDS_chest";
    public const string GDS_king_chest = "GDS_king_chest";

	public const string GDS_title = "GDS_title";

	public const string GDS_alliance_building = "GDS_alliance_building";
	public const string GDS_alliance_flag_cost = "GDS_alliance_flag_cost";
	public const string GDS_alliance_research = "GDS_alliance_research";
	public const string GDS_alliance_research_level = "GDS_alliance_research_level";
	public const string GDS_level_achievement = "GDS_level_achievement";
	public const string GDS_guard_reward = "GDS_guard_reward";
	public const string GDS_dragon = "GDS_dragon";
	public const string GDS_rune = "GDS_rune";
	public const string GDS_dragon_talent = "GDS_dragon_talent";
	public const string GDS_dragon_skill = "GDS_dragon_skill";

    //campsite
    public const string GDS_campsite = "GDS_campsite";

	/// <summary>
	/// Recomputed on each read, so it follows the current language with no caching. For a prefix P,
	/// the result is "GDS_localization" followed directly by P.
	/// </summary>
	public static string GDS_language{
		get {
			return GDS_localization + LanguageManager.GetI18nPrefixByLanguage ();
		}
	}

	/// <summary>
	/// Returns false only when Src contains the localization key yet differs from the current
	/// language key. Examples: "GDS_items" gives true; the current GDS_language gives true; any
	/// other name containing "GDS_localization" gives false. The check is a substring match, so any
	/// name merely containing that key counts as a localization table. A null Src throws on
	/// Contains.
	/// </summary>
	public static bool isMatchLang(string Src){
		if (Src.Contains (GDS_localization) && Src != GDS_language) {
			return false;
		}

		return true;
	}

}
