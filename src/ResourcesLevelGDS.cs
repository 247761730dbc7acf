/// <summary>
/// One resource site level (GDS_resource_levels): the monster that guards it and the items it drops.
/// </summary>
public class ResourcesLevelGDS
{
	public int ID;
	public int RESOURCE_TYPE;
	public int LEVEL;
	public int MONSTER_ID;
	public int[] itemIds;
}
