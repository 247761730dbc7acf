/// <summary>
/// One troop or trap type (GDS_units_levels).
/// </summary>
public class UnitsGDS
{
	public int ID;
	public int LOAD;
}
