/// <summary>
/// Integer codes for kinds of message content, from SYSTEM at 0 up to PVE_REPORT at 26, all
/// compile-time constants.
/// </summary>
public class MessageContentType
{
    public const int SYSTEM = 0;
	public const int GATHERING = 1;
	public const int MONSTER = 2;
	
	public const int BESCOUT = 3;
	public const int SCOUT = 4;
	public const int RESIDE = 5;
	
	public const int PRIVATE = 6;
	
	public const int PVP_REPORT = 7;
	public const int ALLIANCE_REPORT = 8;
	/// <summary>
	/// The numbers skip 9–11 and 19. ALLIANCE_TOALL is 12 here but 7 in MessageCategory, so the two
	/// classes' codes are not interchangeable.
	/// </summary>
	public const int ALLIANCE_TOALL = 12;
	
	public const int ALLIANCE_RALLY_JOIN_MISSED = 13;
	
	public const int TRANSPORT = 14;
	public const int RALLY_DISMISSED = 15;
	
	public const int VIEWTOWER_ATTACKED = 16;
	public const int VIEWTOWER_DESTROYED = 17;

    public const int SYSTEM_GM_REWARD = 18;
    public const int REPORT_TROOPS_RETURN_FOR_THRONE_CAPACITY = 20;
    public const int REPORT_HEALING = 21;
    public const int REPORT_ALLIANCE_BUILDING_UNLOCKED = 22;
    public const int REPORT_ALLIANCE_BUILDING_DESTROYED = 23;
    public const int MERCHANT_STATION_INCOME = 24;

	public const int REPORT_ALLIANCE_APPOINT = 25;

	public const int PVE_REPORT = 26;


}
