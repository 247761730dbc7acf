using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO.Net;

/// <summary>
/// The travelling merchant's goods that the player can buy from the city.
/// </summary>
public class MapMerchantProxy : Proxy
{
    public new const string NAME = "MapMerchantProxy";
    public const int CMD_MERCHANT_ITEMS = 17531;

    /// <summary>
    /// Each item on sale as the server sends it (item id, count, price), from "list".
    /// </summary>
    public List<Dictionary<string, object>> cityItems = new List<Dictionary<string, object>>();

    public MapMerchantProxy() : base(NAME, null)
    {
    }

    public static MapMerchantProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as MapMerchantProxy; }
    }

    /// <summary>
    /// isInit is true for the read at start, which only updates the city's merchant flag.
    /// </summary>
    public void GetMerchantItemListInCity(bool isInit)
    {
        var param = new Dictionary<string, object>();
        param["init"] = isInit ? 1 : 0;
        GKNet.Instance.Send<Dictionary<string, List<Dictionary<string, object>>>>(NetAPI.GAME_SERVER, CMD_MERCHANT_ITEMS, param, receive => {
            List<Dictionary<string, object>> list;
            cityItems = receive.TryGetValue("list", out list) && list != null ? list : new List<Dictionary<string, object>>();
            SendNotification(new DefaultNotication("update_city_peddler_flag"));
        });
    }
}
