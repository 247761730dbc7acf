using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using GKClient;
using SELSAVIO.I18N;
using UnityEngine;

/// <summary>
/// The world map: its cells (MapVO) and hex layout, the map's shared textures, going to a cell,
/// leaving alliance-building placement, the resource zones, and the rules for moving the city.
/// </summary>
public class MapProxy : Proxy
{
    public new const string NAME = "MapProxy";

    /// <summary>
    /// Resource zones ring the kingdom's centre: the centre zone is this level, each ring out one
    /// lower, down to 1 at the edge.
    /// </summary>
    public const int RESOURCE_ZONES = 6;

    public MapVO MapVO = new MapVO();

    /// <summary>
    /// The map's hex layout, which the map (HexLayer) and its lines read.
    /// </summary>
    public MapLayout Layout = new MapLayout();

    /// <summary>
    /// Each texture path loaded for the map, loaded once and shared by every tile.
    /// </summary>
    public Dictionary<string, Texture> textureLib = new Dictionary<string, Texture>();

    private Texture campsiteIco;

    public MapProxy() : base(NAME, null)
    {
    }

    public static MapProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as MapProxy; }
    }

    public void setMainTexture(Material material, string path)
    {
        Texture texture;
        if (!textureLib.TryGetValue(path, out texture))
        {
            texture = Resources.Load<Texture2D>(path);
            textureLib[path] = texture;
        }
        material.mainTexture = texture;
    }

    /// <summary>
    /// A resource tile's path names its type ("Textures/Map/map_food/map_food"); any other path
    /// is NONE.
    /// </summary>
    public MapTypeConstants getMapTypeConstantsbyPath(string path)
    {
        foreach (MapTypeConstants type in new[] { MapTypeConstants.FOOD, MapTypeConstants.WOOD, MapTypeConstants.STONE, MapTypeConstants.ORE, MapTypeConstants.RESIDE })
        {
            if (path.Contains("map_" + type.ToString().ToLower() + "/"))
            {
                return type;
            }
        }
        return MapTypeConstants.NONE;
    }

    /// <summary>
    /// A resource tile takes its type's shared sheet; out of view it shows greyed.
    /// </summary>
    public void setMapResMaterial(Material material, MapTypeConstants type, bool isView)
    {
        string name = "map_" + type.ToString().ToLower();
        setMainTexture(material, "Textures/Map/" + name + "/" + name);
        material.color = isView ? Color.white : Color.gray;
    }

    /// <summary>
    /// An alliance resource site's tile, like a resource tile's from the alliance sheets.
    /// </summary>
    public void SetMapAllianceResMaterial(Material material, MapTypeConstants type, bool isView, object data = null)
    {
        string name = "map_alliance_" + type.ToString().ToLower();
        setMainTexture(material, "Textures/Map/" + name + "/" + name);
        material.color = isView ? Color.white : Color.gray;
    }

    public Texture MapCampsiteIco
    {
        get
        {
            if (campsiteIco == null)
            {
                campsiteIco = Resources.Load<Texture2D>("Textures/Map/map_campsite");
            }
            return campsiteIco;
        }
    }

    /// <summary>
    /// Shows the map at the cell of kingdom kid (-1: the current kingdom); callback runs once it
    /// is there.
    /// </summary>
    public void GoToMap(int x, int y, int kid = -1, bool isShowMenu = false, Action callback = null)
    {
        SendNotification(new SearchMapNotification(SearchMapNotification.NAME, x, y, isShowMenu, false, callback, kid == -1 ? GKGameVO.kid : kid));
    }

    /// <summary>
    /// The reply to a map area (MapConstants.CHUNK_X by CHUNK_Y cells from x, y of kingdom kid):
    /// its cells are bare ground but those the reply lists in it; the map is told they changed.
    /// </summary>
    public void SeedMapArea(int x, int y, int kid, List<MapCellVO> list)
    {
        List<MapCellVO> updated = new List<MapCellVO>();
        for (int i = x; i < x + MapConstants.CHUNK_X; i++)
        {
            for (int j = y; j < y + MapConstants.CHUNK_Y; j++)
            {
                MapCellVO cell = new MapCellVO(i, j, kid);
                MapVO.SetCell(cell.worldx, cell.worldy, cell);
                updated.Add(cell);
            }
        }
        foreach (MapCellVO cell in list.FindAll(c => c.kid == kid && c.localX >= x && c.localX < x + MapConstants.CHUNK_X && c.localY >= y && c.localY < y + MapConstants.CHUNK_Y))
        {
            MapVO.SetCell(cell.worldx, cell.worldy, cell);
            updated[(cell.localX - x) * MapConstants.CHUNK_Y + cell.localY - y] = cell;
        }
        SendNotification(new UpdateMapNotication("update_map_data", updated));
    }

    /// <summary>
    /// Ends placing the alliance building at the cell; the map leaves placement mode.
    /// </summary>
    public void ExitPlaceMode(AllianceBuildingVO vo, int x, int y)
    {
        SendNotification(new UpdateMapNotication("exit_place_mode", new List<MapCellVO> { MapVO.GetCell(x, y) }));
    }

    /// <summary>
    /// The resource zone level of a cell, from its distance to the kingdom's centre.
    /// </summary>
    public int GetResourceBound(int x, int y)
    {
        int distance = new MapCoord(x, y).Distance(MapVO.MIDDLE);
        int ring = MapConstants.CYCLE_X / 2 / RESOURCE_ZONES;
        return Math.Max(1, RESOURCE_ZONES - distance / ring);
    }

    /// <summary>
    /// True while the march's line is drawn on the map.
    /// </summary>
    public bool HasMarchLine(Worker worker)
    {
        return MainGame.Instance.map.hexLayer.marchLine.marchLineDic.ContainsKey(worker.uid);
    }

    /// <summary>
    /// True when the city stands away from home and the map shows its home kingdom: moving there
    /// is the way back.
    /// </summary>
    public bool canRelocateBack()
    {
        return CityProxy.Instance.isCrossKVK() && GKGameVO.CurrentKid == CityProxy.Instance.City.from_world_id;
    }

    /// <summary>
    /// The city may move only to a bare cell of the current kingdom that is not blocked; then the
    /// map offers the move there with the item, else the player is told why not.
    /// </summary>
    public void RelocateCityRules(MapCellVO cell, bool isShowMenu, int itemId)
    {
        if (cell == null || cell.IsBlock || cell.obj_type != (int)MapTypeConstants.NONE || cell.kid != GKGameVO.kid)
        {
            GKAlert.Show(I18n.T("alert.notice.relocate.invalid"));
            return;
        }
        SendNotification(new Notification("relocate_city_select", new object[] { cell, itemId, isShowMenu }));
    }
}
