/// <summary>
/// One row of the item table (GDS_items). NAME is an i18n key.
/// </summary>
public class ItemGDS
{
	public int ID;
	public int TYPE;
	public string NAME;
	public string ICON_NAME;
	public string ICON_BG;
	public int QUALITY;
	public int DISPLAY_ATTR;
	public int USEABLE;
	public int UNLOCK_LEVEL;
}
