/// <summary>
/// One alliance research (GDS_alliance_research): NAME is an i18n key, MAX_LEVEL its top level.
/// </summary>
public class AllianceResearchGDS
{
	public int ID;
	public string NAME;
	public int MAX_LEVEL;
}
