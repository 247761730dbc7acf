/// <summary>
/// One star of a dragon skill (GDS_dragon_skill). SKILL_EFFECT is "[property,value]",
/// NEED_SKILL_STONE "[item id,count]".
/// </summary>
public class DragonSkillGDS
{
	public int ID;
	public int DRAGON_TYPE;
	public int DRAGON_SKILL_ID;
	public int DRAGON_SKILL_STAR;
	public string SKILL_EFFECT;
	public string NEED_SKILL_STONE;
}
