/// <summary>
/// One research (GDS_research); NAME is an i18n key; each level reached gives POWER.
/// </summary>
public class ResearchGDS
{
	public int ID;
	public string NAME;
	public int POWER;
}
