/// <summary>
/// A purchasable pack's row as the server sends it with the packs on sale and with a delivered
/// purchase: its id and its kind (IAPTypeConstants, IAPType).
/// </summary>
public class IapGDS
{
	public int iap_id;
	public int iap_type;
	public string product_id;
	public string iap_name;
}
