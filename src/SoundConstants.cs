public class SoundConstants 
{
	public SoundConstants ()
	{
	}
	/// <summary>
	/// Values are sound asset names; each trailing comment names the screen or action that plays
	/// it.
	/// </summary>
	public const string LOADING = @"mx_loading";//GameLoading
	public const string CITY = @"mx_city";//CityMain
	public const string MAP = @"mx_map";//WorldMap
	public const string WOOD = @"sfx_wood";//CityMain
	public const string FOOD = @"sfx_food";//CityMain
	public const string STONE = @"sfx_stone";//CityMain
	public const string ORE = @"sfx_ore";//CityMain
	public const string CASTLE = @"sfx_castle";//CityMain
	public const string WALLS = @"sfx_walls";//WallView
	public const string BLACKSMITH = @"sfx_blacksmith";//BlackSmithView
	public const string DRILLGROUNDS = @"sfx_drillgrounds";//DrillView
	public const string WATCHTOWER = @"sfx_watchtower";//WatchTowerView
	public const string HALLOFWAR = @"sfx_hallofwar";//HallOfWarView
	public const string EMBASSY = @"sfx_embassy";//EmbassyView
	public const string COLLEGE = @"sfx_college";//CollegeView
	public const string RANGE = @"sfx_range";//RangeView
	public const string BARRACKS = @"sfx_barracks";//BarrackView
	public const string STABLES = @"sfx_stables";//StableView
	public const string CHARIOT = @"sfx_chariot";//ChariotView
	public const string MARKET = @"sfx_market";//MarketView
	public const string HOSPITAL = @"sfx_hospital";//HospitalView
	public const string DEPOT = @"sfx_depot";//DepotView
	public const string FARM = @"sfx_farm";//Other Building
	public const string LOGGINGCAMP = @"sfx_loggingcamp";//Other Building
	public const string QUARRY = @"sfx_quarry";//Other Building
	public const string MINE = @"sfx_mine";//Other Building
	public const string MARCH = @"sfx_march";//Other Building
	public const string FIGHTING = @"sfx_fighting";//FightBattleView
	public const string SELECT_TILE = @"sfx_tile";//Select Tile
	public const string SELECT_MONSTER = @"sfx_monster";//Select Monster
	public const string TAP = @"sfx_tap";//Select Button
	public const string SWITCH = @"sfx_switch";//Swtich Tab
	public const string SELECT_TROOP = @"sfx_selecttroop";//Select Troop Cell
	public const string BUILDING_LEVELUP = @"building_levelup";//Building UpdateFinish
	public const string TELEPORT = @"teleport";//WorldView
	public const string TOASTER = @"toaster";//Get Toaster
	public const string WHEELGAME_SPIN = @"sfx_spin";//Wheel Game
	public const string WHEELGAME_JACKPOT = @"sfx_jackpot";//Wheel Game
	
}

public class SoundChannel
{
	public SoundChannel(){}
	/// <summary>
	/// Channel keys; a name here is separate from the SoundConstants constant of the same name.
	/// </summary>
	public const string BGM = "bgm";
	public const string SWITCH = "switch";
}
