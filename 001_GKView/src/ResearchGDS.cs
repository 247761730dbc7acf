/// <summary>
/// One research (GDS_research); NAME is an i18n key.
/// </summary>
public class ResearchGDS
{
	public int ID;
	public string NAME;
}
