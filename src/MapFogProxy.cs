using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO.Net;

/// <summary>
/// What lifts the map's fog: the player's fog towers (their view points and the seconds each
/// still lasts) and how many towers the player may hold, as the server last told.
/// </summary>
public class MapFogProxy : Proxy
{
    public new const string NAME = "MapFogProxy";
    public const int CMD_VIEWPOINTS = 17061;

    public List<MapViewPoint> viewpoints = new List<MapViewPoint>();
    private int maxTowerCount;
    private bool inited;

    public MapFogProxy() : base(NAME, null)
    {
    }

    public static MapFogProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as MapFogProxy; }
    }

    /// <summary>
    /// The reply holds the towers under "list" and the most the player may hold under
    /// "max_tower"; the map's fog is redrawn from them and the mini map shows them.
    /// </summary>
    public void InitViewpoints()
    {
        GKNet.Instance.Send<ViewpointsReply>(NetAPI.GAME_SERVER, CMD_VIEWPOINTS, new Dictionary<string, object>(), receive => {
            viewpoints = receive.list ?? new List<MapViewPoint>();
            maxTowerCount = receive.max_tower;
            inited = true;
            SendNotification(new DefaultNotication("update_map_fog"));
            SendNotification(new DefaultNotication("update_view_point"));
        });
    }

    public int MaxTowerCount()
    {
        return maxTowerCount;
    }

    /// <summary>
    /// The player's explored area changed (the player's state was read again): once the view
    /// points are known, they are read again.
    /// </summary>
    public void UpdateExploerPoint()
    {
        if (inited)
        {
            InitViewpoints();
        }
    }

    /// <summary>
    /// A merchant moved on the map, and with it what the player sees.
    /// </summary>
    public void UpdateMerchantViewPoint()
    {
        if (inited)
        {
            InitViewpoints();
        }
    }

    public class ViewpointsReply
    {
        public List<MapViewPoint> list;
        public int max_tower;
    }
}
