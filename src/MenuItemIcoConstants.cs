/// <summary>
/// Maps menu actions to icon name strings for the tile and point menus. Every member is a const
/// string, so C# copies each value into calling code at compile time, and callers must be rebuilt
/// to see a change. Several names share one string, so there are more names than distinct icons.
/// </summary>
public class MenuItemIcoConstants
{	
	//TILE
	public const string DESTORY = "ico_demolish";
	public const string BUILDING_INFO = "ico_building_info";
	public const string CANCEL = "ico_cancel";
	public const string ICO_GOLD = "ico_gold";
	
	//POINT
	public const string UPGRADE = "ico_upgrade";
	/// <summary>
	/// Same string as HELP and MOVE_WORLD; each constant is separate, so editing this one leaves
	/// those two unchanged.
	/// </summary>
	public const string CITY_RSS = "redcicle";
	public const string WATCH = "ico_watchtower";
	public const string TRAIN = "ico_train";
	public const string TRAIN_ADVANCE = "ico_train_advance";
	/// <summary>
	/// Same value as TROOP_INFO below.
	/// </summary>
	public const string CITY_TROOP_INFO = "ico_troop_info";
	public const string RESEARCH = "ico_research";
	public const string HEAL = "ico_hospital_arabic";
	/// <summary>
	/// The menu variants use an ico_menu_ prefix, while FOOD_COLLECT and the other plain collect
	/// icons below drop the menu part.
	/// </summary>
	public const string FOOD_MENU_COLLECT = "ico_menu_food";
	public const string WOOD_MENU_COLLECT = "ico_menu_wood";
	public const string STONE_MENU_COLLECT = "ico_menu_stone";
	public const string ORE_MENU_COLLECT = "ico_menu_ore";

	public const string FOOD_COLLECT = "ico_food";
	public const string WOOD_COLLECT = "ico_wood";
	public const string STONE_COLLECT = "ico_stone";
	public const string ORE_COLLECT = "ico_ore";
	public const string TROOP_INFO = "ico_troop_info";
	public const string MARCH_SPEED_UP = "ico_marchspeed";
	public const string RECALL = "ico_recall";
	/// <summary>
	/// The four bookmark icons differ only by suffix: none, _fav, _fri and _ene.
	/// </summary>
	public const string BOOKMARK = "ico_bookmark";
	public const string BOOKMARK_FAV = "ico_bookmark_fav";
	public const string BOOKMARK_FRI = "ico_bookmark_fri";
	public const string BOOKMARK_ENE = "ico_bookmark_ene";
	public const string TILE_DETAILS = "ico_tile_details";
	public const string TROOP_BACK = "ico_troopback";
	public const string USER_INFO = "ico_lord_info";
	/// <summary>
	/// SPY uses ico_scout, the same string as ToasterIconConstants.SCOUT.
	/// </summary>
	public const string SPY = "ico_scout";
	public const string ATTACK = "ico_attack";
	public const string TELEPORT = "ico_relocatecity";
	public const string OCCUPY = "ico_occpy";
	public const string ENTER_CITY = "ico_goto_city2";
	public const string DEFENSE = "ico_defense";
	public const string TRAP = "ico_trap_collect";
	public const string DURABILITY = "ico_durability";
	public const string ONFIRE = "ico_onfire";
	public const string MAIL_TO = "ico_mail";
	/// <summary>
	/// Same value as RESOURCE_HELP; likewise REINFORCE matches VIEW_REINFORCE, and RALLY matches
	/// DECLARE_WAR.
	/// </summary>
	public const string MARKET = "ico_resourcehelp";
	public const string HELP = "redcicle";
	public const string REINFORCE = "ico_reinforce";
	public const string RESOURCE_HELP = "ico_resourcehelp";
	public const string VIEW_REINFORCE = "ico_reinforce";
	public const string RALLY = "ico_declare_war";
	public const string DECLARE_WAR = "ico_declare_war";
	public const string SPEED_UP = "ico_speedup";
	public const string MARCH_GATHERING = "ico_march_gathering";
	public const string MARCH_RALLYSIDE = "ico_march_rallyside";
	public const string MARCH_REINFORCE = "ico_march_reinforce";
	public const string MARCH_RESIDE = "ico_march_reside";
	public const string MARCH_MARCHING = "ico_marching";
	public const string MOVE_WORLD = "redcicle";
	public const string MAP_EXPLORE = "ico_mapexploer";
	public const string MAP_TOWER = "ico_maptower";
	/// <summary>
	/// CRAFT uses ico_forge, which ToasterIconConstants.EQUIPMENT also uses.
	/// </summary>
	public const string CRAFT = "ico_forge";
	public const string STORAGE_BOX = "ico_storagebox";
	public const string SCAN_MAPTOWER = "ico_scan_maptower";
    public const string THRONE_DETAILS = "ico_throne_info";
    public const string THRONE_TITLES = "ico_throne_tile";
    public const string THRONE_FLAG = "ico_throne_selectflag";
    public const string SEVEN_DAYS = "ico_sevendays";
    public const string MONTH_CARD = "ico_monthcard";
    public const string REQUEST_GIFT = "ico_request_gift";
    public const string PLACE_ALLIANCE_CITY = "ico_placecity";
    public const string REPAIR_ALLIANCE_CITY = "ico_repaircity";
	public const string RESIDE_ALLIANCE_CITY = "ico_residecity";
	public const string BUILD_ALLIANCE_CITY = "ico_buildcity";
	public const string ALLIANCE_CITY_DEFENSE = "ico_alliancecity_defense";
	public const string ALLIANCE_BUILDING_INFO = "ico_allianceinfo";
	public const string CASTLE_REWARDS = "ico_castle_rewards";
	public const string RUNE_BOX = "ico_rune_box";
	public const string RUNE_SPELL = "ico_rune_spell";
	/// <summary>
	/// The value is ico_buff, which does not match the constant's name.
	/// </summary>
	public const string CASTLE_SKIN = "ico_buff";
}
