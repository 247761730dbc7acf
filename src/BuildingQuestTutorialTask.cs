/// <summary>
/// Building quests of the tutorial: a building type's name as the game data gives it.
/// </summary>
public static class BuildingQuestTutorialTask
{
	/// <summary>
	/// The lower-case TYPE of the building's row, or null for an unknown building.
	/// </summary>
	public static string GetBuildingNameFromGDS(int buildingType)
	{
		BuildingGDS gds = GDSManager.Instance.GetBuildingGDS(buildingType);
		return gds == null ? null : gds.TYPE.ToLower();
	}
}
