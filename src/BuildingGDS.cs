/// <summary>
/// One row of the building table (GDS_buildings): LOCATION 0 is inside the city walls, 1 outside.
/// Each level adds POWER to the player's power and, for each [property, value] in EFFECT, value
/// to that property. ORDER places the type in the build list; ICON is its picture; MAX_COUNT 0 is no
/// limit. COST holds per level (from 1) [time, food, wood, stone, ore], REQUIRE per level the
/// [building type, level] pairs that level needs.
/// </summary>
public class BuildingGDS
{
	public int ID;
	public string TYPE;
	public int LOCATION;
	public int POWER;
	public string EFFECT;
	public int ORDER;
	public int MAX_LEVEL;
	public int MAX_COUNT;
	public string ICON;
	public string COST;
	public string REQUIRE;
}
