/// <summary>
/// A piece of equipment's row of the equipment table: its quality (1 to 6, the colour of its
/// frame).
/// </summary>
public class EquipmentBuffGDS
{
	public int EQUIP_QUALITY;
}
