/// <summary>
/// One dragon level (GDS_dragon). STAGE_NEED_DRAGON_STONE is "[item id,count]".
/// </summary>
public class DragonGDS
{
	public int DRAGON_LEVEL;
	public int DRAGON_STAGE;
	public int DRAGON_TYPE;
	public int DRAGON_EXP;
	public int TOUCH_ADD_CLOSE;
	public int DIALOG_ADD_CLOSE;
	public int STAGE_NEED_TIME;
	public int STAGE_UNLOCK_TALENT;
	public int LEVEL_UNLOCK_SKILL;
	public string STAGE_NEED_DRAGON_STONE;
}
