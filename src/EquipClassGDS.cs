/// <summary>
/// One equipment row as an equipment event groups them (GDS_equip_class).
/// </summary>
public class EquipClassGDS
{
	public int EQUIP_OUTER;
	public string EQUIP_GROUP;
	public int EQUIP_GROUP_ORDER;
}
