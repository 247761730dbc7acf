/// <summary>
/// Attack bonus for a monster attack streak level (GDS_hero_attack_streak).
/// </summary>
public class HeroAttackStreakGDS
{
	public int ATTACK_STREAK_LEVEL;
	public int ATTACK_BONUS_RATE;
}
