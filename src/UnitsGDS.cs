/// <summary>
/// One troop or trap type (GDS_units_levels); each troop of it adds POWER to the player's power;
/// it marches one cell in SPEED seconds.
/// </summary>
public class UnitsGDS
{
	public int ID;
	public int POWER;
	public int LOAD;
	public int SPEED;
}
