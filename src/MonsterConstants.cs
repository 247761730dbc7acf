/// <summary>
/// Integer codes for monster kinds, numbered 1 to 4.
/// </summary>
public class MonsterConstants
{
	public const int COMMON_MONSTER = 1;
	public const int TOWER_MONSTER  = 2;

	public const int MERCHANT = 3;
	public const int MERCHANT_STATION = 4;
}
