/// <summary>
/// One barbarian camp (GDS_campsite), keyed by the map cell's type id. TROOPS and COMMON_REWARDS
/// are JSON arrays: troops {troop id, count}, rewards {reward type, item id, count}.
/// </summary>
public class CampsiteGDS
{
	public int ID;
	public int LEVEL;
	public int ACTION;
	public string TROOPS;
	public string COMMON_REWARDS;

	public int[][] ParseTroops()
	{
		return JsonUtil.ToObject<int[][]>(TROOPS);
	}

	public int[][] ParseCommonRewards()
	{
		return JsonUtil.ToObject<int[][]>(COMMON_REWARDS);
	}
}
