/// <summary>
/// One monster (GDS_monster); NAME is the part of the key after "monster.name.".
/// </summary>
public class MonsterGDS
{
	public int ID;
	public string NAME;
	public int AVATAR;
}
