/// <summary>
/// The buff an item gives (GDS_buffs): ID is the item id, SUBTYPE a BuffSubTypeConstants value.
/// </summary>
public class BuffGDS
{
	public int ID;
	public int SUBTYPE;
}
