/// <summary>
/// Names the icon string for each kind of toast notification, all as const strings. Several values
/// match MenuItemIcoConstants.
/// </summary>
public class ToasterIconConstants
{
	public const string DEFAULT = "common_tanhao";
	/// <summary>
	/// REINFORCE, RESEARCH, TRAIN, SCOUT, MARKET and EQUIPMENT use the same strings as entries in
	/// MenuItemIcoConstants, but HOSPITAL differs from that class's HEAL.
	/// </summary>
	public const string REINFORCE = "ico_reinforce";
	public const string QUEST = "ico_quest";
	public const string RESEARCH = "ico_research";
	public const string TRAIN = "ico_train";
	public const string WAR_RALLY = "ico_rally_attack";
	public const string HOSPITAL = "ico_hospital_iron";
	public const string SCOUT = "ico_scout";
	public const string MARKET = "ico_resourcehelp";
	public const string ALLIANCE_HELP = "common_help";
	public const string DROP_ITEM = "ico_drop_item";
	public const string GAME_CENTER = "gc";
	public const string EQUIPMENT = "ico_forge";
	public const string FACEBOOK = "facebook_logo";
	public const string GOOGLE_PLUS = "google_games_controller";
	public const string ALLIANCE_RESEARCH = "ico_alliance_research";
	public const string AMAZON_LOGO = "amazon_logo";

	public const string WECHAT_LOGO = "wechat_logo";

}
