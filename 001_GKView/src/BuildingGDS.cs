/// <summary>
/// One row of the building table (GDS_buildings): LOCATION 0 is inside the city walls, 1 outside.
/// Each level adds POWER to the player's power and, for each [property, value] in EFFECT, value
/// to that property.
/// </summary>
public class BuildingGDS
{
	public int ID;
	public string TYPE;
	public int LOCATION;
	public int POWER;
	public string EFFECT;
}
