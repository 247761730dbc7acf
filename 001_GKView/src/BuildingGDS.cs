/// <summary>
/// One row of the building table (GDS_buildings): LOCATION 0 is inside the city walls, 1 outside.
/// </summary>
public class BuildingGDS
{
	public int ID;
	public string TYPE;
	public int LOCATION;
}
