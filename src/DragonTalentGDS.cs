/// <summary>
/// One dragon talent (GDS_dragon_talent); USE_COOL_DOWN is in seconds.
/// </summary>
public class DragonTalentGDS
{
	public int DRAGON_TALENT_ID;
	public int USE_COOL_DOWN;
}
