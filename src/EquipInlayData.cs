using GKClient;

/// <summary>
/// What the equipment inlay screen opens with: the piece, and whether it is the player's own
/// (so its gems can be changed).
/// </summary>
public class EquipInlayData
{
	public EquipVO equip;
	public bool isSelf;

	public EquipInlayData(EquipVO equip, bool isSelf)
	{
		this.equip = equip;
		this.isSelf = isSelf;
	}
}
