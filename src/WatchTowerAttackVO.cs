/// <summary>
/// An attack that the watch tower saw coming: its phase ("start" when it sets out), its kind
/// (9 is a rally) and who leads it.
/// </summary>
public class WatchTowerAttackVO
{
    public string attack_phase;
    public int attack_type;
    public string attacker_name;
}
