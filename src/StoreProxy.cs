using SELSAVIO.MVC;

/// <summary>
/// The store's prices, from the store table.
/// </summary>
public class StoreProxy : Proxy
{
    public new const string NAME = "StoreProxy";

    public StoreProxy() : base(NAME, null)
    {
    }

    public static StoreProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as StoreProxy; }
    }

    /// <summary>
    /// The gold price of one of the item; 0 for an item the store does not sell.
    /// </summary>
    public int getStorePrice(int itemId)
    {
        StoreGDS gds = GDSManager.Instance.storeGDS.Find(s => s.ID == itemId);
        return gds == null ? 0 : gds.PRICE;
    }
}
