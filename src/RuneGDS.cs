/// <summary>
/// One rune group (GDS_rune): the bonuses it gives while active, EFFECT being
/// "[[property,percent],...]".
/// </summary>
public class RuneGDS
{
	public int ID;
	public string EFFECT;
}
