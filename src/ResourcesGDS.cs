/// <summary>
/// One gatherable resource (GDS_resources): ID is its ResourceConstants value, WEIGHT the load of
/// one unit.
/// </summary>
public class ResourcesGDS
{
	public int ID;
	public int WEIGHT;
}
