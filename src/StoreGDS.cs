/// <summary>
/// One item on sale in the store (GDS_store), under the store tab TAB, for PRICE gold.
/// </summary>
public class StoreGDS
{
	public int ID;
	public int TAB;
	public int PRICE;
}
