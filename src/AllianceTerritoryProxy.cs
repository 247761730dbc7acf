using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using GKClient;
using SELSAVIO.I18N;
using SELSAVIO.Net;
using UnityEngine;

/// <summary>
/// The player's alliance's buildings on the map (its territory): reading them, placing one, and
/// how they look.
/// </summary>
public class AllianceTerritoryProxy : Proxy
{
    public new const string NAME = "AllianceTerritoryProxy";
    public const int CMD_BUILDING_INFO = 17541;
    public const int CMD_PLACE_BUILDING = 17542;

    public AllianceTerritoryVO territory = new AllianceTerritoryVO();

    public AllianceTerritoryProxy() : base(NAME, null)
    {
    }

    public static AllianceTerritoryProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as AllianceTerritoryProxy; }
    }

    /// <summary>
    /// Reads the alliance's buildings of the given types (AllianceBuildingType) into the territory.
    /// </summary>
    public void GetAllianceBuildingInfo(int[] types, Action callback)
    {
        var param = new Dictionary<string, object>();
        param["types"] = types;
        GKNet.Instance.Send<AllianceTerritoryVO>(NetAPI.GAME_SERVER, CMD_BUILDING_INFO, param, receive => {
            SeedTerritory(receive);
            if (callback != null)
            {
                callback();
            }
        });
    }

    /// <summary>
    /// Places (or builds) the building at the cell; a resource site goes with typeid and id 0 and
    /// its resource type as siteType. The reply is the territory after it.
    /// </summary>
    public void PlaceAllianceBuilding(int x, int y, int typeid, long id, Action callback, int gold, int siteType)
    {
        var param = new Dictionary<string, object>();
        param["x"] = x;
        param["y"] = y;
        param["typeid"] = typeid;
        param["id"] = id;
        param["gold"] = gold;
        param["site_type"] = siteType;
        GKNet.Instance.Send<AllianceTerritoryVO>(NetAPI.GAME_SERVER, CMD_PLACE_BUILDING, param, receive => {
            SeedTerritory(receive);
            if (callback != null)
            {
                callback();
            }
        });
    }

    private void SeedTerritory(AllianceTerritoryVO receive)
    {
        if (receive.city != null) territory.city = receive.city;
        if (receive.tower != null) territory.tower = receive.tower;
        if (receive.sites != null && receive.sites.Count > 0) territory.sites = receive.sites;
        SendNotification(new DefaultNotication("alliance_territory_change"));
    }

    /// <summary>
    /// Starts placing the building: the map goes to where it stands (or to the player's city for
    /// one not yet placed) in placement mode. False when there is no such building.
    /// </summary>
    public bool PlaceBuilding(AllianceBuildingVO vo)
    {
        if (vo == null)
        {
            return false;
        }
        int x = vo.HavePlace ? vo.x : CityProxy.Instance.City.xCoord;
        int y = vo.HavePlace ? vo.y : CityProxy.Instance.City.yCoord;
        MapProxy.Instance.GoToMap(x, y, -1, false, () => SendNotification(new Notification("enter_place_mode", vo)));
        return true;
    }

    /// <summary>
    /// The building's map texture; a damaged one has its own.
    /// </summary>
    public string GetBuildingIco(int typeid, bool isDamaged)
    {
        return "Textures/Map/alliance_building/building_" + typeid + (isDamaged ? "_damaged" : string.Empty);
    }

    /// <summary>
    /// A watch tower shows a sickle: the alliance's own or an enemy's.
    /// </summary>
    public void SetTowerSickle(UITexture sickle, AllianceBuildingVO building)
    {
        bool isTower = building != null && building.IsTower;
        sickle.gameObject.SetActive(isTower);
        if (isTower)
        {
            sickle.mainTexture = Resources.Load<Texture2D>("Textures/Map/alliance_building/sickle_" + (building.IsSameAlliance ? "own" : "enemy"));
        }
    }

    /// <summary>
    /// A resource site's name by its resource type (MapTypeConstants).
    /// </summary>
    public string GetResourceSiteName(int typeId)
    {
        return I18n.T("alliance.resourcesite." + ((MapTypeConstants)typeId).ToString().ToLower());
    }
}
