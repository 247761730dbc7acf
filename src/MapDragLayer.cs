/*
 * Drives the placement overlay for alliance buildings and resource sites on the world map.
 * EnterPlace shows the overlay, disables every other collider in the scene and subscribes to
 * EasyTouch drag events. While a placement is open, SetCellPosition and Update move the marker and
 * the camera, and CheckPosition re-validates each new hex through IsInOtherBuilding and
 * IsIntersect. OnPlace or OnCancel then sends the request or backs out through MapProxy, and
 * ExitPlace undoes the subscriptions and collider changes. The shared state between calls is the
 * current building vo, the snapped placeCoord and the saved collider flags.
 */
using SELSAVIO;
using SELSAVIO.I18N;
using GKClient;
using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// 地图拖拽层，处理建筑拖动过程中相关逻辑
/// </summary>
public partial class MapDragLayer : MonoBehaviour {

    public Camera mapCamera;

    public HexLayer hexLayer;

    public MapDragCell circle;

    public GameObject cell;

	public GameObject outerBounds;

    public MeshRenderer buildTex;

    public UIButton btnok;

	public UITexture[] innerBounds;

    public DrawLine drawLine;

    public UILabel lblOK;

    public UILabel lblCancel;

    /// <summary>
    /// True between EnterPlace and ExitPlace. It keeps the drag handlers from being subscribed
    /// twice when EnterPlace runs again for the next resource site, and Update does nothing while
    /// it is false.
    /// </summary>
    private bool isPlaceMode;

    /// <summary>
    /// Update scrolls and re-snaps only while this is true. OnDragEnd clears it.
    /// </summary>
    private bool isEdgeMode;

    public int speed = 200;

    /// <summary>
    /// Screen-space pointer position that Update projects into the map to move the marker.
    /// </summary>
    private Vector2 curPos;

	/// <summary>
	/// Margin in screen pixels. A pointer inside this band along any screen edge scrolls the
	/// camera.
	/// </summary>
	public int Boundary = 50;

    /// <summary>
    /// World hex coordinate of the snapped placement. CheckPosition validates it, and OnPlace and
    /// OnCancel normalize it into local coordinates.
    /// </summary>
    private MapCoord placeCoord;

    /// <summary>
    /// Enabled state of each collider disabled by disableCollider, kept so that ClearCollider can
    /// restore it exactly.
    /// </summary>
    private Dictionary<Collider, bool> colliderEnabledFlags = new Dictionary<Collider, bool>();
    /// <summary>
    /// 联盟建筑或者联盟资源点
    /// </summary>
    private AllianceBuildingVO vo;

    public UILabel lblSiteCount;

    public GameObject buttonObj;

    /// <summary>
    /// Number of resource sites placed in the current chain of placements. Its only use is to fill
    /// the success toaster.
    /// </summary>
    private int aleadysiteCount = 0;

    public void Awake()
    {
        lblOK.text = I18n.T("common.ok", null);
        lblCancel.text = I18n.T("common.cancel", null);
    }

    /// <summary>
    /// 设置画线
    /// </summary>
    /// <param name="r"></param>
    private void DrawLine(int r)
    {
        // Builds a territory outline around the local origin. This assumes the line object sits
        // under the moving marker, because useWorldSpace is turned off so the outline follows its
        // parent.
        DrawLineVO drawLineVo = new DrawLineVO();
        drawLineVo.vo = new MapCellVO();
        drawLineVo.vo.localX = 0;
        drawLineVo.vo.localY = 0;
        drawLineVo.vo.alliance_id = PlayerProxy.Instance.allianceID;
        drawLineVo.mergeList = MapCoord.GetCenterCoord(0, 0, r, true);

        // A radius of zero or below hides the line but still calls Draw. Resource sites pass -1 to
        // get this.
        drawLine.gameObject.SetActive(r>0);
        drawLine.line.useWorldSpace = false;
        drawLine.Draw(drawLineVo);
    }

    /// <summary>
    /// 进入放置模式
    /// </summary>
    /// <param name="vo"></param>
    public void EnterPlace(AllianceBuildingVO vo, int localX, int localY)
    {
        this.gameObject.SetActive(true);

        // Must run before any drag is handled so that only this layer's own colliders receive
        // input. ExitPlace restores the saved state through ClearCollider.
        disableCollider();

        this.vo = vo;
        // On a repeat call while already placing, such as the next resource site in a chain, this
        // skips the resubscription and the outline setup but refreshes everything below.
        if (!isPlaceMode)
        {
            EasyTouch.On_DragStart += OnDragStart;
            EasyTouch.On_Drag += OnDrag;
            EasyTouch.On_DragEnd += OnDragEnd;

            if (vo.IsTower || vo.IsCity)
            {
                DrawLine(3);
            }
            else if (vo.isResourceSite)
            {
                DrawLine(-1);
            }
            else
            {
                DrawLine(1);
            }

            isPlaceMode = true;
        }

        this.outerBounds.SetActive(true);

        // City placements show every inner bound. The resource-site branch below then turns on
        // only the last one, so that array must not be empty.
        bool isActive = vo.IsCity == true ? true : false;
        for (int i = 0; i < innerBounds.Length; i++)
        {
            innerBounds[i].gameObject.SetActive(isActive);
        }

        if (vo.isResourceSite)
        {
            innerBounds[innerBounds.Length - 1].gameObject.SetActive(true);
        }
        
        //放置物品的纹理尺寸
        Vector3 scale = buildTex.transform.localScale;
        if (this.vo.IsCity)
        {
            scale.x = scale.z = 400;
        }
        else if (this.vo.isResourceSite)
        {
            scale.x = scale.z = 180;
        }
        else
        {
            scale.x = scale.z = 300;
        }
        buildTex.transform.localScale = scale;

        if (vo.isResourceSite)
        {
            //大地图资源点建筑纹理
            MapProxy.Instance.SetMapAllianceResMaterial(buildTex.material, (MapTypeConstants)vo.typeid, true, null);

            lblSiteCount.gameObject.SetActive(true);
            lblSiteCount.text = vo.apply_resource_site_count.ToString();
            this.buttonObj.transform.localPosition = new Vector3(0f, 0f, -30f);
        }
        else
        {
            buildTex.material.mainTexture = Resources.Load<Texture2D>(AllianceTerritoryProxy.Instance.GetBuildingIco(vo.typeid, false));
            buildTex.material.mainTextureOffset = new Vector2(0, 0);
            buildTex.material.mainTextureScale = new Vector2(1, 1);

            lblSiteCount.gameObject.SetActive(false);
            this.buttonObj.transform.localPosition = new Vector3(0f, 0f, -60f);
        }

        // MapCellVO derives world coordinates from the local pair and the current kingdom. The
        // marker and the snapped circle both start on that hex before the first validation.
        MapCellVO cell = new MapCellVO(localX, localY, GKGameVO.kid);
        placeCoord = new MapCoord(cell.worldx, cell.worldy);
        Vector2 pos = MapProxy.Instance.Layout.MapCoordToPixel(placeCoord);
        this.cell.transform.localPosition = new Vector3(pos.x, 0, pos.y);
        circle.transform.localPosition = new Vector3(pos.x, 0, pos.y);
        CheckPosition();
    }

    public void ExitPlace(AllianceBuildingVO vo, int localX, int localY)
    {
        isPlaceMode = false;

        EasyTouch.On_DragStart -= OnDragStart;
        EasyTouch.On_Drag -= OnDrag;
        EasyTouch.On_DragEnd -= OnDragEnd;
        this.gameObject.SetActive(false);

        ClearCollider();
    }

    private void OnDragStart(Gesture gesture)
    {

    }

    /// <summary>
    /// The margin is strict on all four sides. For example, on a 1920-pixel-wide screen with
    /// Boundary 50, only x values between 51 and 1869 count as inside.
    /// </summary>
    private bool isInScreen(Vector2 pos)
    {
        return (pos.x > Boundary && pos.x < Screen.width - Boundary &&
            pos.y > Boundary && pos.y < Screen.height - Boundary);
    }

    private void SetCellPosition(Vector3 pos)
    {
        // The pointer's map-plane position is snapped to a hex. The free cell follows the raw
        // pointer while the circle sits on the snapped hex centre, so the user sees both the
        // pointer and the hex that will be used.
        placeCoord = MapProxy.Instance.Layout.PixelToMapCoord(new Vector2(pos.x, pos.z));
        Vector2 localPos = MapProxy.Instance.Layout.MapCoordToPixel(placeCoord);
        cell.transform.localPosition = new Vector3(pos.x, 0, pos.z);
        circle.transform.localPosition = new Vector3(localPos.x, 0, localPos.y);
        CheckPosition();
        if (!vo.isResourceSite)
        {
            // Resource sites skip the reveal because they carry no view radius of their own here.
            OpenFog(placeCoord);
        }
    }

    private void OpenFog(MapCoord coord)
    {
        MapVO mapVO = MapProxy.Instance.MapVO;
        // Every displayed hex within vo.r rings of the candidate is shown with the flag true, and
        // every other displayed hex with false. A hex that leaves the radius is reset on the next
        // move.
        List<MapCoord> list = MapCoord.GetCenterCoord(coord.x, coord.y, vo.r, false);
        foreach (HexCell cell in this.hexLayer.displayList)
        {
            MapCellVO mCell = mapVO.GetCell(cell.worldx, cell.worldy);
            if (list.FindIndex(c => c.x == cell.worldx && c.y == cell.worldy) >= 0)
            {
                cell.Show(mCell, true);
            }
            else
            {
                cell.Show(mCell, false);
            }
        }
    }

    /// <summary>
    /// Resets every displayed hex with the flag false, which undoes OpenFog when a placement is
    /// cancelled.
    /// </summary>
    private void HideFog()
    {
        MapVO mapVO = MapProxy.Instance.MapVO;
        foreach (HexCell cell in this.hexLayer.displayList)
        {
            MapCellVO mCell = mapVO.GetCell(cell.worldx, cell.worldy);
            cell.Show(mCell, false);
        }
    }

    /// <summary>
    /// 高级哨塔和普通哨塔是否相交
    /// </summary>
    /// <param name="cell"></param>
    /// <returns></returns>
    public static bool isIntersectTower(MapCellVO cell)
    {
        // Returns true when the cell lies outside the view radius of the alliance tower stored in
        // the territory data, and false when it lies inside. Resource-site placement treats true
        // as blocked.
        MapCoord coord = new MapCoord(cell.worldx, cell.worldy);

        MapCellVO tower = new MapCellVO(AllianceTerritoryProxy.Instance.territory.tower.x, AllianceTerritoryProxy.Instance.territory.tower.y, GKGameVO.kid);
        bool inTowerView = Utils.IsInViewPoint(tower.worldx, tower.worldy, cell.worldx, cell.worldy, AllianceTerritoryProxy.Instance.territory.tower.r);
        if (inTowerView)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 是否相交
    /// </summary>
    /// <param name="list"></param>
    /// <param name="obj_id"></param>
    /// <returns></returns>
    private static bool IsIntersect(List<MapCoord> list, long obj_id)
    {
        // Checks for an exact coordinate match between the given list and the stored territory of
        // obj_id. Adjacency alone does not count. An id with no territory entry yields false.
        MapVO mapVO = MapProxy.Instance.MapVO;

        bool intersects = false;
        Dictionary<long, DrawLineVO> dic = mapVO.GetCurrentTerritory();
        if (dic.ContainsKey(obj_id))
        {
            DrawLineVO territoryData = dic[obj_id];
            foreach (MapCoord tempCoord in territoryData.mergeList)
            {
                if (list.FindIndex(m => m.x == tempCoord.x && m.y == tempCoord.y) >= 0)
                {
                    intersects = true;
                    break;
                }
            }
        }
        return intersects;
    }

    /// <summary>
    /// 是否在敌方领土中
    /// </summary>
    private bool IsInOtherBuilding(MapCellVO cell)
    {

        //解决资源点在联盟城市边上不让建，造成资源点永远无法正常放置。
        if (vo.isResourceSite)
        {
            // For a resource site, the only checks are that the cell lies inside the tower's view
            // and that it is not one of the six hexes touching the alliance city. The enemy and
            // own-territory scans below are skipped.
            MapCoord gridPostion = new MapCoord(cell.worldx, cell.worldy);
            MapCellVO city = new MapCellVO(AllianceTerritoryProxy.Instance.territory.city.x, AllianceTerritoryProxy.Instance.territory.city.y, GKGameVO.kid);
            return (isIntersectTower(cell) || IsInAllianceCitySide(cell.worldx, cell.worldy, city.worldx, city.worldy));
        }
        MapCoord coord = new MapCoord(cell.worldx, cell.worldy);

        MapVO mapVO = MapProxy.Instance.MapVO;
        bool isBlocked = false;

        #region 检测敌对的
        //检测敌对的
        MapCellVO poolCell;
        MapCellVO[,] pools = mapVO.cellPools;
        int m = pools.GetLength(0);
        int n = pools.GetLength(1);
        // Scans every pooled cell for an enemy alliance building. The candidate is blocked as soon
        // as it stands on one of those territories.
        for (int i = 0; i < m; i++)
        {
            for (int j = 0; j < n; j++)
            {
                poolCell = pools[i, j];
                if (poolCell != null)
                {
                    MapCellVO mcell = mapVO.GetCell(poolCell.worldx, poolCell.worldy);
                    if (!mcell.IsSameAlliance && mcell.isAllianceBuilding && mcell.building != null)
                    {
                        MapCoord tempCoord = new MapCoord(poolCell.worldx, poolCell.worldy);

                        //如果是本联盟的不做判断
                        isBlocked = IsIntersect(new List<MapCoord>() { coord }, mcell.obj_id);

                        if (isBlocked)
                        {
                            break;
                        }
                    }
                }
            }
            if (isBlocked)
            {
                break;
            }
        }
        #endregion

        // Towers only need to avoid enemy territory.
        if (this.vo.IsTower)
        {
            return isBlocked;
        }

        //资源矿只做敌对的判断
        if (isBlocked) return true;

        //城堡不做联盟的判断
        if (!this.vo.IsCity)
        {
            // A non-city building must have some own-alliance territory within vo.r + 1 rings of
            // the candidate, which means the building must touch or overlap that territory. For an
            // own city, the candidate also must not be one of the city's six neighbouring hexes.
            bool nearOwnTerritory = false;
            MapCellVO tempCell;
            MapCellVO[,] ps = mapVO.cellPools;
            int a = ps.GetLength(0);
            int b = ps.GetLength(1);
            for (int i = 0; i < a; i++)
            {
                for (int j = 0; j < b; j++)
                {
                    tempCell = ps[i, j];
                    if (tempCell != null)
                    {
                        MapCellVO mcell = mapVO.GetCell(tempCell.worldx, tempCell.worldy);
                        if (mcell.IsSameAlliance && mcell.isAllianceBuilding && mcell.building != null)
                        {
                            MapCoord tempCoord = new MapCoord(tempCell.worldx, tempCell.worldy);

                            //城堡特殊判断
                            if (mcell.building.IsCity)
                            {
                                    // If the own city's territory is within reach but the
                                    // candidate is a neighbour of that city, the result is false
                                    // for this building, and the scan continues looking for
                                    // another own territory.
                                    nearOwnTerritory = IsIntersect(MapCoord.GetCenterCoord(coord.x, coord.y, vo.r + 1, false), mcell.obj_id) &&
                                    !IsInAllianceCitySide(cell.worldx, cell.worldy, tempCell.worldx, tempCell.worldy);
                            }
                            else
                            {
                                nearOwnTerritory = IsIntersect(MapCoord.GetCenterCoord(coord.x, coord.y, vo.r + 1, false), mcell.obj_id);
                            }


                        }
                        // nearOwnTerritory is checked after every pool cell, but it is reassigned only for
                        // own-alliance buildings, so one match ends both loops.
                        if (nearOwnTerritory)
                        {
                            break;
                        }
                    }
                }
                if (nearOwnTerritory)
                {
                    break;
                }
            }
            //如果是本联盟的禁止
            if (nearOwnTerritory)
            {
                return false;
            }

            //如果不是本联盟资源地块，不能建造
            isBlocked = true;
        }
        return isBlocked;
    }

    /// <summary>
    /// 是放置点否合法
    /// </summary>
    private void CheckPosition()
    {
        List<MapCellVO> cells = new List<MapCellVO>();
        // A hex outside the current kingdom fails at once, before any cell lookup.
        if (ServerProxy.Instance.GetKingDomByWorldCoord(placeCoord.x, placeCoord.y) != GKGameVO.kid)
        {
            SetEnabled(false);
            return;
        }
        MapCellVO cell = MapProxy.Instance.MapVO.GetCell(placeCoord.x, placeCoord.y);

        // Any ice or fire hex within vo.r rings rejects the whole footprint. Missing cells are
        // ignored in this pass.
        List<MapCoord> coords = MapCoord.GetCenterCoord(cell.worldx, cell.worldy, vo.r, false);
        bool isError = false;
        foreach (MapCoord coord in coords)
        {
            MapCellVO nCell = MapProxy.Instance.MapVO.GetCell(coord.x, coord.y);
           
            if (nCell != null)
            {
                if (nCell.IsIce || nCell.IsFire)
                {
                    isError = true;
                    break;
                }
            }            
        }

        if(isError)
        {
            SetEnabled(false);
            return;
        }

        cells.Add(cell);

        // A city occupies its centre hex plus the six neighbours. The neighbours are computed in
        // cube coordinates and converted back to odd-r offset coordinates, and each one must pass
        // the per-cell test below.
        if (vo.IsCity)
        {
            MapCoord cityCoord = new MapCoord(cell.worldx, cell.worldy);
            for (int i = 0; i < 6; i++)
            {
                SELSAVIO.Hex.Hex direction = cityCoord.HexCoord.Neighbor(i);
                Vector2 dpos = SELSAVIO.Hex.OffsetCoord.CubeToOdd_r(direction.q, direction.r);
                MapCoord dcoord = new MapCoord((int)dpos.x, (int)dpos.y);
                cells.Add(MapProxy.Instance.MapVO.GetCell(dcoord.x, dcoord.y)); 
            }


            //如果当前地块在联盟城市的放置范围内
            //那么自己该城堡所占地块以外，其他地块均不允许放置
            if (vo.HavePlace)
            {
                cityCoord = new MapCoord(AllianceTerritoryProxy.Instance.territory.city.x, AllianceTerritoryProxy.Instance.territory.city.y);
                for (int i = 0; i < 6; i++)
                {
                    SELSAVIO.Hex.Hex direction = cityCoord.HexCoord.Neighbor(i);
                    Vector2 dpos = SELSAVIO.Hex.OffsetCoord.CubeToOdd_r(direction.q, direction.r);
                    MapCoord dcoord = new MapCoord((int)dpos.x, (int)dpos.y);
                    if (cells.Find(f => f.localX == dcoord.x && f.localY == dcoord.y) != null)
                    {
                        SetEnabled(false);
                        return;
                    }
                }
            }
        }


        bool isEnabled = false;
        int count = 0;
        // Every footprint cell must be empty terrain (obj_type NONE), must not be blocked, ice or
        // fire, and must pass IsInOtherBuilding. For a city, the button is enabled only when all 7
        // of 7 cells pass.
        foreach (MapCellVO c in cells)
        {
            MapTypeConstants mType = (MapTypeConstants)c.obj_type;
            if (mType == MapTypeConstants.NONE)
            {
                
                if (c.IsBlock || c.IsIce || c.IsFire || IsInOtherBuilding(c))
                {
                    isEnabled = false;
                }
                else
                {
                    isEnabled = true;
                    count++;
                }
            }
            else
            {
                isEnabled = false;
            }
        }
        SetEnabled(count == cells.Count);
    }

    /// <summary>
    /// 当前攻略的城市是否在联盟城市周围
    /// </summary>
    /// <param name="targetX"></param>
    /// <param name="targetY"></param>
    /// <param name="worldX"></param>
    /// <param name="worldY"></param>
    /// <returns></returns>
    private bool IsInAllianceCitySide(int targetX, int targetY, int worldX, int worldY)
    {
        // Returns true only when the target hex is one of the six hex neighbours of the given
        // world position. The position itself does not count.
        bool isIn = false;
        MapCoord cityCoord = new MapCoord(worldX, worldY);
        for (int i = 0; i < 6; i++)
        {
            SELSAVIO.Hex.Hex direction = cityCoord.HexCoord.Neighbor(i);
            Vector2 dpos = SELSAVIO.Hex.OffsetCoord.CubeToOdd_r(direction.q, direction.r);
            MapCoord dcoord = new MapCoord((int)dpos.x, (int)dpos.y);
            if (targetX == dcoord.x && targetY == dcoord.y)
            {
                isIn = true;
                break;
            }
        }
        return isIn;
    }

    private void SetEnabled(bool isEnabled)
    {
        // Besides the OK button, the state is shown by tinting every inner bound with one of two
        // fixed colours.
        btnok.isEnabled = isEnabled;
        for (int i = 0; i < innerBounds.Length; i++)
		{
			innerBounds[i].color = isEnabled ?  NGUIText.ParseColor("0BDE8A", 0) :  NGUIText.ParseColor("ED6E23", 0);
		}
    }

    public void Update()
    {
        if (!this.isPlaceMode)
        {
            return;
        }

        if (!this.isEdgeMode)
        {
            return;
        }

        // The last pointer position is re-projected every frame, so the marker stays under the
        // pointer while the camera scrolls beneath it.
        Vector3 pos = mapCamera.ScreenToWorldPoint(new Vector3(curPos.x, curPos.y, 0));
        SetCellPosition(pos);

        int widthMax = Screen.width;
        int heightMax = Screen.height;
        Vector3 cameraPos = mapCamera.transform.position;
        // Each side is tested on its own, so a corner scrolls on both axes. The test uses
        // Input.mousePosition rather than curPos. For example, with speed 200 at 60 frames per
        // second, the camera moves about 3.3 units per frame.
        if (UnityEngine.Input.mousePosition.x > widthMax - Boundary)
        {//鼠标右移
            cameraPos.x += speed * Time.deltaTime;
        }

        if (UnityEngine.Input.mousePosition.x < Boundary)
        {//鼠标左移
            cameraPos.x -= speed * Time.deltaTime;
        }

        if (UnityEngine.Input.mousePosition.y > heightMax - Boundary)
        {//鼠标上移
            cameraPos.z += speed * Time.deltaTime;
        }

        if (UnityEngine.Input.mousePosition.y < Boundary)
        {//鼠标下移
            cameraPos.z -= speed * Time.deltaTime;
        }

        this.hexLayer.MoveCameraPos(cameraPos);
    }

    private void OnDragEnd(Gesture gesture)
    {
        isEdgeMode = false;
    }

    /// <summary>
    /// 确定放置
    /// </summary>
    public void OnPlace()
    {
        // placeCoord is a world coordinate, and it is wrapped into the local map range before it
        // goes into the request and the exit call.
        int localX = Utils.NormalizeIndex(placeCoord.x, MapConstants.CYCLE_X);
        int localY = Utils.NormalizeIndex(placeCoord.y, MapConstants.CYCLE_Y);

        MapCellVO cell = new MapCellVO(localX, localY, GKGameVO.kid);

        int typeid = vo.typeid;
        long id = vo.id;

        // Cities and towers leave placement mode before the request is sent. A city that is
        // already placed is moved instead, and only after the player confirms.
        if (vo.IsCity || vo.IsTower)
        {
            //重新放置城堡
            if (vo.IsCity && vo.HavePlace)
            {
                // Relocating a city costs item ID_CROSS_ALLIANCE_CITY; if the player does not own it, the store
                // price is passed as the cost instead.
                GKAlert.Show(I18n.T("alert.notice.relocate.alliancecity", null), I18n.T("common.notice", null), GKClient.ALERT_LEVEL.NOTICE, ButtonFlag.RIGHT, I18n.T("common.confirm", null), () => {
                    int count = 0;
                    // When the player holds no relocation item, the store price is passed instead.
                    if (ItemProxy.Instance.getPlayerItemVO(ItemProxy.ID_CROSS_ALLIANCE_CITY) == null)
                    {
                        count = StoreProxy.Instance.getStorePrice(ItemProxy.ID_CROSS_ALLIANCE_CITY);
                    }
                    //退出放置模式
                    MapProxy.Instance.ExitPlaceMode(vo, localX, localY);
                    NetProxy.Instance.RePlaceAllianceBuilding(vo, vo.id, ItemProxy.ID_CROSS_ALLIANCE_CITY, 1, count, localX, localY, () =>
                    {
                        hexLayer.PlayBuildingAnimation(vo, localX, localY);
                    });
                }, null, I18n.T("common.cancel", null), NGUIText.Alignment.Center);
            }
            //放置哨塔
            else
            {
                //退出放置模式
                MapProxy.Instance.ExitPlaceMode(vo, localX, localY);
                AllianceTerritoryProxy.Instance.PlaceAllianceBuilding(localX, localY, typeid, id, () =>
                {
                    hexLayer.PlayBuildingAnimation(vo, localX, localY);
                }, 0, 0);
            }

        }
        else if(vo.isResourceSite)
        {
            // The typeid goes in the last argument and the building id argument is zero, unlike
            // the other branches. The success callback chains the next placement.
            AllianceTerritoryProxy.Instance.PlaceAllianceBuilding(localX, localY, 0,0, () =>
            {
                hexLayer.PlayBuildingAnimation(vo, localX, localY);
                aleadysiteCount++;
                ToasterProxy.Instance.ShowToaster(I18n.T("toaster.place.resourcesite.success", new Dictionary<string, object> { { "count", aleadysiteCount.ToString() } }), "common_tanhao", 0f);
                NetProxy.Instance.OnSendChatMessage(12002, Utils.CreatePushChat(new string[]
                { 
                    "system.chat.place.alliance.rss",
                    vo.typeid.ToString(),
                    localX.ToString(),
                    localY.ToString(),
                }), null, null, null);

                if (vo != null)
                {
                    // After each success, the number of pending sites drops by one and is capped
                    // at the free slots left. For example, with 3 pending, 10 as the upper limit
                    // and 9 used, the pending count becomes 2, is capped to 1, and EnterPlace
                    // reopens placement at the same hex.
                    vo.apply_resource_site_count -= 1;
                    if (vo.apply_resource_site_count > 0)
                    {
                        int shengyuSite = vo.site_upper - vo.resource_site_count;
                        if (shengyuSite > 0)
                        {
                            if (vo.apply_resource_site_count > shengyuSite)
                            {
                                vo.apply_resource_site_count = shengyuSite;
                            }
                            EnterPlace(vo, localX, localY);
                            return;
                        }
                    }
                }
                // The run ends here, so the next one counts its sites from one again.
                aleadysiteCount = 0;
            }, 0, vo.typeid);
            //退出放置模式
            MapProxy.Instance.ExitPlaceMode(vo, localX, localY);
        }
        else
        {
            AllianceTerritoryProxy.Instance.PlaceAllianceBuilding(cell.localX, cell.localY, vo.typeid, vo.id, () =>
            {
                hexLayer.PlayBuildingAnimation(vo, localX, localY);
            }, 0, 0);
            //退出放置模式
            MapProxy.Instance.ExitPlaceMode(vo, localX, localY);
        }
    }

    /// <summary>
    /// 取消放置
    /// </summary>
    public void OnCancel()
    {
        // Uses the same wrapping as OnPlace, so the exit call sees the last snapped hex.
        int localX = Utils.NormalizeIndex(placeCoord.x, MapConstants.CYCLE_X);
        int localY = Utils.NormalizeIndex(placeCoord.y, MapConstants.CYCLE_Y);
        MapProxy.Instance.ExitPlaceMode(vo, localX, localY);
        if (!vo.isResourceSite)
        {
            HideFog();
        }
        // Resets the per-run count of placed sites shown in the success toaster.
        aleadysiteCount = 0;
    }

    private void disableCollider()
    {
        // Takes a snapshot of every active collider in the scene except those under this layer's
        // parent, then disables them. A collider already recorded would make Dictionary.Add throw,
        // so each EnterPlace must be paired with a ClearCollider.
        Collider[] colliders = Component.FindObjectsOfType<Collider>();
        List<Collider> ignoredColliders = new List<Collider>(transform.parent.GetComponentsInChildren<Collider>());
        foreach (var it in colliders)
        {
            if (ignoredColliders.Contains(it))
            {
                continue;
            }
            colliderEnabledFlags.Add(it, it.enabled);
            it.enabled = false;
        }
    }

    private void ClearCollider()
    {
        // Unity's overloaded null check skips colliders destroyed during placement. All the others
        // get back the enabled state they had before.
        foreach (var it in colliderEnabledFlags)
        {
            if (it.Key != null)
            {
                it.Key.enabled = it.Value;
            }
        }
        colliderEnabledFlags.Clear();
    }
}

/// <summary>
/// One outline to draw: an anchor cell, and the list of hex coordinates whose boundary is traced.
/// </summary>
public class DrawLineVO
{
    public MapCellVO vo;
    public List<MapCoord> mergeList;
}
