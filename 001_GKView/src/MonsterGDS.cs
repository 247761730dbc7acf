/// <summary>
/// One monster (GDS_monster); NAME is the part of the key after "monster.name.". Its event drops
/// the equipment group EQUIP_GROUP.
/// </summary>
public class MonsterGDS
{
	public int ID;
	public string NAME;
	public int AVATAR;
	public string EQUIP_GROUP;
}
