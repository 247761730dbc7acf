/// <summary>
/// Integer game-rule constants. Because they are const, their values are inlined into every caller,
/// so changing one needs those callers rebuilt.
/// </summary>
public class CommonConstants
{
	public const int NEW_CITY_LIMIT_LEVEL = 5;
	public const int RELOCATE_CITY_TIP = 6;

	public const int MAX_QUALITY = 6;
	public const int COMBINE_MATERIL_REQUIRED_COUNT = 4;

    public const int COMBINE_GEM_REQUIRED_COUNT = 2;
    public const int COMBINE_GEM_REQUIRED_MAX = 4;

    // finish new user protect 
    public const int FINISH_NEW_USER_PROTECT = 8;
}
