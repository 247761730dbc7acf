/// <summary>
/// One monster (GDS_monster); NAME is the part of the key after "monster.name.". Its event drops
/// the equipment group EQUIP_GROUP.
/// </summary>
public class MonsterGDS
{
	public int ID;
	public string NAME;
	public int AVATAR;
	public int TYPE;
	public int LEVEL;
	public int HP;
	public int LIFE_TIME;
	public long COST_TIME;
	public long COST_FOOD;
	public long COST_WOOD;
	public long COST_STONE;
	public long COST_ORE;
	public string EQUIP_GROUP;
}
