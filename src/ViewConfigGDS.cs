/// <summary>
/// The view range of a map owner type (GDS_view_config).
/// </summary>
public class ViewConfigGDS
{
	public int OWNER_TYPE;
	public int VIEW;
}
