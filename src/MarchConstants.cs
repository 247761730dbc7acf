/// <summary>
/// Supplies march timing and gathering numbers. Three properties and one method look up an integer
/// in GDSManager.Instance.gameconfigGDS by numeric key, convert it with Convert.ToInt32 and fall
/// back to a built-in default when the key is absent, re-reading on every access. The remaining
/// members are fixed constants for speed, load, hourly gather rates and per-resource load
/// coefficients.
/// </summary>
public class MarchConstants
{
	//default setting
    public static int SECONDS_BASE_PER_TILE {
        get { return GDSManager.Instance.gameconfigGDS.ContainsKey(101005) ? System.Convert.ToInt32(GDSManager.Instance.gameconfigGDS[101005]) : 120;}
    }

    public static int GET_THRONE_BASE_PER_TILE(int basetile)
    {
        // Example: basetile 120 with key 109007 absent gives 120 × 5 = 600; when the key is
        // present, its value replaces the 5.
        return GDSManager.Instance.gameconfigGDS.ContainsKey(109007) ? basetile  * System.Convert.ToInt32(GDSManager.Instance.gameconfigGDS[109007]) : basetile * 5;
    }
    public static int SECONDS_PER_TILE_TO_SCOUT_MULTIPLER {
        // The fallback is BUILD_FOG_TOWER_SPEED (24), so changing that constant also moves this
        // default.
        get { return GDSManager.Instance.gameconfigGDS.ContainsKey(101006) ? System.Convert.ToInt32(GDSManager.Instance.gameconfigGDS[101006]) : BUILD_FOG_TOWER_SPEED; }
    }

	public static int RESOURCE_HELP_SPEED {
		get { return GDSManager.Instance.gameconfigGDS.ContainsKey (101011) ? System.Convert.ToInt32 (GDSManager.Instance.gameconfigGDS [101011]) : 20; }
	}

	public const int DEFAULT_SPEED = 10;
	public const int DEFAULT_LOAD = 1;
	public const int BUILD_FOG_TOWER_SPEED = 24;
	
	// harvest rate of per troops
	public const int GATHER_FOOD_PER_HOUR = 54000;
	public const int GATHER_WOOD_PER_HOUR = 72000;
	public const int GATHER_STONE_PER_HOUR = 9000;
	public const int GATHER_ORE_PER_HOUR = 2250;
	public const int GATHER_GOLD_PER_HOUR = 3;
	
	//load of a resouce
	public const float LOAD_COEF_RES_FOOD = 1.0f;
	public const float LOAD_COEF_RES_WOOD = 1.0f;
	public const float LOAD_COEF_RES_STONE = 6;
	public const float LOAD_COEF_RES_ORE = 24;
	public const float LOAD_COEF_RES_GOLD = 1000;
}
