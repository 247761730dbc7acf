/// <summary>
/// One level of the hero (player) table (GDS_hero), with up to four level-up rewards.
/// </summary>
public class HeroGDS
{
	public int LEVEL;
	public int XP_REQUIRED;
	public int STAMINA_MAX;
	public int POWER_GAIN;
	public int SKILL_POINT;
	public int MONSTER_SKILL_POINT;
	public int MARCH_SPEED;
	public int REWARD_1;
	public int REWARD_2;
	public int REWARD_3;
	public int REWARD_4;
	public int VALUE1;
	public int VALUE2;
	public int VALUE3;
	public int VALUE4;
}
