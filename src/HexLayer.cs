/*
 * Drives a scrolling hex map view, turning camera position into a set of pooled HexCell objects
 * laid out around the map centre. Gestures call OnMoveBegin, Move and OnMoveEnd; Move and the
 * per-frame inertia in Loop both shift the camera, then Center, SyncTilesPosition and
 * SyncGroundPosition recompute the clamped centre, rebuild visible cells and re-place the ground.
 * DisplayHex reuses cells that left the view before taking from the displayPool stack, and cells
 * that leave are reset and pushed back up to cacheMax. Map data requests go out through
 * requestMapDataHandler once a recenter finishes or inertia stops, and clicks are routed through
 * Hit and HitSlot to clickTerrainHandler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using UnityEngine;

public class HexLayer : MonoBehaviour
{
	public SelectCell selectCell;
	public MapGround ground;
	public MapWaterManager waterManager;
	public Camera curCamera;
	public MarchLineContainer marchLine;
	public HexCell hexCellPrefab;

	public const bool IS_NOT_SCALE_TILE = false;
	private bool isInitSetting = false;

	public event EventHandler moveHandler;
	public event EventHandler requestMapDataHandler;
	public event EventHandler clickTerrainHandler;

	public float ScaleMin { get; set; }
	public float ScaleMax { get; set; }
	public MapCoord center { get; set; }
	/// <summary>
	/// Defaults only; initSetting replaces both radii with values derived from screen size and
	/// ScaleMax.
	/// </summary>
	private int radiusX = 6;
	private int radiusY = 5;

	public Rect viewPortRect = new Rect(-0.5f, -0.5f, 1.2f, 1.2f);

	/// <summary>
	/// Upper bound on the pool size and the initial display count; initSetting recomputes it as the
	/// cell count of the radius rectangle.
	/// </summary>
	private int cacheMax = 170;
	private float BASE_DPI = 326f;
	//调整缓存池填充数量
	private int addDisplayPoolCount;

	public const int LAST_CENTER_X = 0x7fffffff - 100;
	public const int LAST_CENTER_Y = 0x7fffffff - 100;
	/// <summary>
	/// Starting from a value far from normal coordinates makes the first SyncTilesPosition see a
	/// changed centre and rebuild the cells; resumeLastCenter restores it for the same reason.
	/// </summary>
	private MapCoord _lastCenter = new MapCoord(LAST_CENTER_X, LAST_CENTER_Y);
	public List<HexCell> displayList = new List<HexCell>();

	/// <summary>
	/// Scratch stack used only inside DisplayHex to hold displayed cells that fell out of view; it
	/// is emptied before DisplayHex returns.
	/// </summary>
	private Stack<HexCell> tempStack = new Stack<HexCell>();
	private Stack<HexCell> displayPool = new Stack<HexCell>();

	private GKClient.MapVO mapvo = null;
	private int cameraAngle = 90;
	private int cameraHeight = 375;
	private MapLayout layout;
	private MapViewGesture gesture;
	private Plane mPlane;
	private bool shouldRequestJson;
	private const float TIME_DELAY = 0.4f;

	private float _touchangle = 0;
	public float touchAngle
	{
		get { return _touchangle; }
	}

	private int currentLevel = -1;
	
	/// <summary>
	/// Raw, unclamped map coordinate from the last Center call, so the clamped centre is only
	/// rebuilt when the camera crosses into another cell.
	/// </summary>
	private int preCoordX;
	private int preCoordY;

	/// <summary>
	/// Reused buffers filled by DisplayHex: visibleList gets coordinates near the widened viewport,
	/// screenList only those whose centre is on screen.
	/// </summary>
	private List<MapCoord> visibleList = new List<MapCoord>();
	private List<MapCoord> screenList = new List<MapCoord>();

	private bool isInvokeBuildingAnimation;
	private bool isPlayBuildingAnimation;
	private GKClient.AllianceBuildingVO vo;
	private int buildingX;
	private int buildingY;

	public void Awake()
	{
		Init();
		// Built after Init so the ground transform is already set; GetWorldPos intersects drag
		// rays with this plane.
		this.mPlane = new Plane(this.ground.transform.rotation * Vector3.down, this.ground.transform.position);
		// Starts with no displayed cells, returning any already listed to the pool.
		ClearDisplay();
	}

	public void InitDisplay()
	{
		displayList.Clear();
		// Creates cacheMax fresh cells directly in displayList, bypassing the pool.
		for (int i = 0; i < cacheMax; i++)
		{
			displayList.Add(InstantiateHexCell());
		}
	}

	private void Init()
	{
		// Sets radii and cacheMax first, because later drawing and pooling depend on them.
		initSetting();
		this.mapvo = MapProxy.Instance.MapVO;
		this.scale = 1f;
		this.layout = MapProxy.Instance.Layout;
		this.transform.localPosition = Vector3.zero;
		MainGame.Instance.chrome.showLoadingIndicate(false);
		this.gesture = new MapViewGesture(this);
		this.center = new MapCoord(0, 0);
		this.selectCell.Init(this.layout);
		this.ground.Init(this.layout);
	}

	public void SetGestureEnabled(bool isEnabled)
	{
		this.gesture.IsEnabled = isEnabled;
	}

	public float scale
	{
		get 
		{
			// With cameraHeight 375 and orthographicSize 562.5 the scale reads 1.5; the setter
			// does the reverse.
			return this.curCamera.orthographicSize / this.cameraHeight;
		}
		set 
		{
			this.curCamera.orthographicSize = this.cameraHeight * value;
		}
	}

	public void RecenterMap(int worldX,
		int worldY,
		bool isTween = false,
		Action callback = null,
		bool isClear = true,
        float tweenTime = 0.5f)
	{
		// Clearing pools all current cells and resets the last centre, so the next
		// SyncTilesPosition rebuilds every visible cell even if the centre is unchanged.
		if (isClear) {
			ClearDisplay();			
			resumeLastCenter();
		}
		this.curCamera.transform.localRotation = Quaternion.Euler((float)this.cameraAngle, 0, 0);
        
		this.waterManager.Init();
		// The camera sits cameraHeight above the ground point of the target cell.
		Vector3 newPos = layout.MapCoordToPixel(worldX, worldY) + CameraOffset;


		if (isTween)
		{
			var go = Go.to(this.curCamera.transform, tweenTime,
				new GoTweenConfig().localPosition(newPos, false).setEaseType(GoEaseType.Linear).setIterations(1));
			// Each tween step resyncs tiles, ground and centre so the map redraws while the camera
			// slides.
			go.setOnUpdateHandler((AbstractGoTween tween) =>
			{
				waterManager.InitPosition();
				this.SyncTilesPosition();
				this.SyncGroundPosition();
				this.Center();
			});
			go.setOnCompleteHandler((AbstractGoTween tween) =>
			{
				// Snaps to the exact target before the final sync and the map data request, in
				// case the last tween step stopped short.
				this.curCamera.transform.localPosition = newPos;
				waterManager.InitPosition();
				this.SyncTilesPosition();
				this.SyncGroundPosition();
				this.Center();

				requestMapDataHandler(this,
					new UpdateMapEvent(this.center.x, this.center.y, GKGameVO.CurrentKid));
				if (callback != null) 
				{
					callback();
				}
			});
		}
		else
		{
			this.curCamera.transform.localPosition = newPos;
			waterManager.InitPosition();
			this.SyncTilesPosition();
			this.SyncGroundPosition();
			this.Center();
			requestMapDataHandler(this,
				new UpdateMapEvent(this.center.x, this.center.y, GKGameVO.CurrentKid));
			
			if (callback != null) 
			{
				callback();
			}
			// Only the immediate path sends this notification; the tween completion does not.
			if (!PlayerProxy.Instance.FTEComplete) {
				Facade.Instance.SendNotification(new DefaultNotication("SWITCH_WORLD_OK"));
			}
		}        
	}

	private void ClearDisplay()
	{
		// Every displayed cell goes to the pool; cells beyond cacheMax are destroyed there.
		displayList.ForEach(delegate(HexCell h)
		{
			addDisplayPool(h);
		});
		displayList.Clear();
	}

	private Vector3 CameraOffset
	{
		get
		{
			return new Vector3(0, this.cameraHeight, 0);
		}
	}

	private void SyncTilesPosition()
	{
		// Center runs first so the comparison below uses the current camera position.
		this.Center();
		if (this.mapvo != null)
		{
			// Cells are rebuilt only when the clamped centre moves to another cell, while march
			// lines refresh on every call.
			if (_lastCenter.x != center.x || _lastCenter.y != center.y)
			{
				DisplayHex(center.x, center.y);
				_lastCenter = center;
			}
		}
		marchLine.Refresh(layout);
	}

	public void resumeLastCenter() {
		_lastCenter = new MapCoord(LAST_CENTER_X, LAST_CENTER_Y);
	}

	private int ClampCoordX(int x)
	{
		var serverVO = ServerProxy.Instance.GetCurrentServerVO();
		return Mathf.Clamp(x, serverVO.minX, serverVO.maxX);
	}

	private int ClampCoordY(int y)
	{
		var serverVO = ServerProxy.Instance.GetCurrentServerVO();
		return Mathf.Clamp(y, serverVO.minY, serverVO.maxY);
	}

	private int ClampCenterCoordX(int x)
	{
		var serverVO = ServerProxy.Instance.GetCurrentServerVO();
		return Mathf.Clamp(x, serverVO.minX, serverVO.maxX);
	}

	private int ClampCenterCoordY(int y)
	{
		var serverVO = ServerProxy.Instance.GetCurrentServerVO();
		return Mathf.Clamp(y, serverVO.minY, serverVO.maxY);
	}

	public void Center()
	{
		if (ServerProxy.Instance == null) {
			return;
		}
		// Removing the height offset gives the ground point under the camera, which the layout
		// converts to a map coordinate.
		Vector3 worldPos = this.curCamera.transform.localPosition - CameraOffset;
		var mapCoord = layout.PixelToMapCoord(new Vector2(worldPos.x, worldPos.z));

		if (preCoordX != mapCoord.x || preCoordY != mapCoord.y)
		{
			// Only the stored centre is clamped to the server bounds; the kingdom lookup below
			// uses the raw coordinate.
			var x = ClampCenterCoordX(mapCoord.x);
			var y = ClampCenterCoordY(mapCoord.y);
			center = new MapCoord(x, y);
			preCoordX = mapCoord.x;
			preCoordY = mapCoord.y;
		}
		
		int kd = ServerProxy.Instance.GetKingDomByWorldCoord(mapCoord);
		// A notification with the kingdom number is sent whenever the looked-up kingdom differs
		// from the current one, then the current one is updated.
		if(kd != GKGameVO.CurrentKid){
			string key = "common.kingdom.name";
			string cont = I18n.T(key , new Dictionary< string , object>{{"number" , kd}});
			Facade.Instance.SendNotification(new TransferIconNotification(cont));
		}

		GKGameVO.CurrentKid = kd;
	}

	public void Hide()
	{
		// Makes the next ShowResourceBound record the zone level silently instead of announcing
		// it.
		currentLevel = -1;
	}

	public void Refresh()
	{
		foreach (var item in this.displayList) {
			var cell = this.mapvo.GetCell(item.worldx, item.worldy);
			item.Show(cell, false);
		}
	}

	public int viewX, viewY;
	private int r;
	private Action callback;
	/// <summary>
	/// Animates a radius from 1 to r over one second; iTween calls the named methods on this object
	/// with the current value, so the strings must match ontweenupdate and oncomplete.
	/// </summary>
	public void Explore(int x, int y, int r, Action callback = null, float delayplay = 0f)
	{
		this.callback = callback;
		this.viewX = x;
		this.viewY = y;
		this.r = r;
		var args = new Hashtable();
		args["from"] = 1;
		args["to"] = r;
		args["time"] = 1;
		args["delay"] = delayplay;
		args["easetype"] = iTween.EaseType.linear;
		args["looptype"] = iTween.LoopType.none;
		args["onupdate"] = "ontweenupdate";
		args["onupdatetarget"] = this.gameObject;
		args["oncomplete"] = "oncomplete";
		args["oncompletetarget"] = this.gameObject;
		iTween.ValueTo(this.gameObject, args);
	}

	private void ontweenupdate(float r)
	{
		foreach (var item in this.displayList) {
			// As the tween radius grows, cells within that radius of the view point are redrawn,
			// so revealed data spreads outward in a ring.
			if (Utils.IsInViewPoint(this.viewX, this.viewY, item.localX, item.localY, (int)r)) {
				var cell = this.mapvo.GetCell(item.worldx, item.worldy);
				item.Show(cell, false);
			}
		}
	}

	private void oncomplete()
	{
		if (this.callback != null) {
			this.callback();
		}
	}

	public Vector3 ConvertHexToWorldPos(MapCoord h)
	{	
		Vector2 dest = layout.MapCoordToPixel(h);
		return new Vector3(dest.x, 0, dest.y);
	}


	private void DisplayHex(int worldX, int worldY, bool isMove = true)
	{
		// With radiusX 7 and radiusY 5 around centre (10, 20), the candidates span x 3 to 17 and y
		// 15 to 25 in the layout's rhombus.
		var left = worldX - this.radiusX;
		var right = worldX + this.radiusX;
		var bottom = worldY - this.radiusY;
		var top = worldY + this.radiusY;
		var map_list = MapLayout.Rhombus(left, right, bottom, top);

		this.visibleList.Clear();
		this.screenList.Clear();

		foreach (var coord in map_list)
		{
			// Coordinates outside any kingdom are never displayed.
			if (!ServerProxy.Instance.HaveKingDomByWorldCoord(coord.x, coord.y))
			{
				continue;
			}
			var m_coord = layout.MapCoordToPixel(coord);
			var m_center = new Vector3(m_coord.x, 0, m_coord.y);

			// Besides the centre, four offset points are also tested, so a cell counts as visible
			// if its centre or any of these points is inside the widened viewport.
			Vector3 cornerA = m_center - new Vector3(173, 0, 0);
			Vector3 cornerB = m_center + new Vector3(0, 0, 200);
			Vector3 cornerC = m_center + new Vector3(173, 0, 0);
			Vector3 cornerD = m_center - new Vector3(0, 0, 200);

			if (InViewPortRect(m_center) || InViewPortRect(cornerA) ||
				InViewPortRect(cornerB) || InViewPortRect(cornerC) ||
				InViewPortRect(cornerD))
			{
				this.visibleList.Add(coord);
			}
			if (InScreenRect(m_center))
			{
				this.screenList.Add(coord);
			}
		}

		// Displayed cells whose coordinate is no longer visible are set aside for reuse before any
		// pooled cell is taken.
		displayList.ForEach(delegate(HexCell h)
		{
			if (visibleList.FindIndex(v => v == h.WorldCoord) < 0)
			{
				tempStack.Push(h);
			}
		});

		foreach (var coord in visibleList)
		{
			HexCell h = displayList.Find(cell => { return cell.WorldCoord == coord; });
			
			Vector2 dest = layout.MapCoordToPixel(coord);
			Vector3 world_p = new Vector3(dest.x, 0, dest.y);

			string name = Utils.NormalizeIndex(coord.x, MapConstants.CYCLE_X) + "_" +
				Utils.NormalizeIndex(coord.y, MapConstants.CYCLE_Y);

			// A visible coordinate with no cell gets a recycled out-of-view cell first, and only
			// then one from the pool; either way it is marked changed so it is redrawn below.
			if (h == null)
			{
				if (tempStack.Count > 0)
				{
					h = tempStack.Pop();
					resetHexCell(h);
				}
				else
				{
					h = getHexCellFromPool();
					displayList.Add(h);
				}
				h.isChange = true;
			}
			if (!h.gameObject.activeSelf)
			{
				h.gameObject.SetActive(true);
			}
			h.name = name;
			h.setWorldCoord(coord);
			h.transform.localPosition = world_p;
			h.worldPos = world_p;
		}

		// Out-of-view cells left over after reuse leave the display and return to the pool.
		foreach (var item in tempStack)
		{
			displayList.Remove(item);
			addDisplayPool(item);
		}
		tempStack.Clear();

		// Sorts by world z, highest first; equal z within float.Epsilon counts as equal.
		displayList.Sort(delegate(HexCell hexa, HexCell hexb)
		{
			if (hexa.worldPos.z < hexb.worldPos.z)
			{
				return 1;
			}
			else if (Mathf.Abs(hexa.worldPos.z - hexb.worldPos.z) <= float.Epsilon)
			{
				return 0;
			}
			else
			{
				return -1;
			}
		});
		// Changed cells get a height that rises by 0.01 in sorted order, so among newly shown
		// cells those with lower z sit slightly higher; unchanged cells keep their height.
		float increament = 0.0f;
		foreach (var item in displayList)
		{
			if (item.isChange == true)
			{
				item.isChange = false;
				Vector3 pos = item.transform.localPosition;
				pos.y = increament;
				item.transform.localPosition = pos;
				increament += 0.01f;

				GKClient.MapCellVO vo = this.mapvo.GetCell(item.worldx, item.worldy);
				// A coordinate with no data gets an empty cell record stored in the map data, so
				// later GetCell calls find it.
				if (vo == null)
				{
					vo = new GKClient.MapCellVO();
					this.mapvo.SetCell(item.worldx, item.worldy, vo);

				}

				item.Show(vo, false);

			}

		}
		if (isMove) {
			moveHandler(this, new UpdateMapEvent(worldX, worldY, GKGameVO.CurrentKid, screenList));
		}
	}

	bool InViewPortRect(Vector3 worldPos)
	{
		var vec = curCamera.WorldToViewportPoint(worldPos);
		// With the default rect, accepted viewport x and y each run from -0.5 to 1.2, exclusive,
		// so cells just outside the screen are built ahead of scrolling.
		return vec.x > viewPortRect.xMin && vec.x < viewPortRect.width &&
			vec.y > viewPortRect.yMin && vec.y < viewPortRect.height;
	}

	public bool InScreenRect(Vector3 worldPos)
	{
		var vec = curCamera.WorldToViewportPoint(worldPos);
		// Strictly inside the camera viewport, used to decide which coordinates go into
		// screenList.
		return vec.x > 0 && vec.x < 1 &&
			vec.y > 0 && vec.y < 1;
	}

	private void SyncGroundPosition()
	{
		int w = 8;
		// The ground is scaled to 8192 times 100 units per side with its texture tiled 8 by 8,
		// then re-placed under the clamped centre each call.
		int span = 1024 * w;
		this.ground.transform.localScale = new Vector3(span * 100, 1, span * 100);
		this.ground.GetComponent<Renderer>().material.mainTextureScale = new Vector2(w, w);
		
		this.Center();
		Vector3 center_p = layout.MapCoordToPixel(this.center.x, this.center.y);
		this.ground.transform.localPosition = center_p;

		waterManager.updateWaterPosition();
	}

	public void UpdateMapData(List<GKClient.MapCellVO> updataList)
	{
		foreach(var vo in updataList)
		{
			// Updates match displayed cells by local coordinates, then redraw from the map data,
			// so a cell shows whatever the map data holds for its world coordinate.
			HexCell h = displayList.Find(
				delegate(HexCell hex) {
				return hex.localX == vo.localX && hex.localY == vo.localY;
				});

						if (h != null)
						{
			GKClient.MapCellVO cellVo = this.mapvo.GetCell(h.worldx, h.worldy);
							if (cellVo != null) {
								h.Show(cellVo, false);
							}
						}
		}
		// When a single resource cell update matches the remembered selected cell, the selection
		// is shown again and the memory is cleared.
		if(updataList.Count == 1 && updataList[0].isResource && (currentSelectCell != null && currentSelectCell.localX == updataList[0].localX && currentSelectCell.localY == updataList[0].localY)){
			SelectCell(displayList.Find(h => {return h.localX == updataList[0].localX && h.localY ==  updataList[0].localY;})); 
			currentSelectCell = null;
		}
	}

	public HexCell FindCell(int localX, int localY)
	{
		HexCell cell = null;
		foreach (var item in this.displayList)
		{
			if (item.localX == localX && item.localY == localY)
			{
				cell = item;
				break;
			}
		}
		return cell;
	}

	public void OnMoveBegin()
	{
		// A new drag hides the selection, cancels a pending data request, stops inertia and stops
		// following a march line.
		this.selectCell.Show(null);
		this.shouldRequestJson = false;
		this.loop = false;
		this.speedX = speedY = 0;

		StopFollowMarchLine();
	}

	public void Move(Vector2 currPos, Vector2 lastPos)
	{
		// Angle of the finger movement in degrees, measured from the screen x axis.
		this._touchangle = Mathf.Atan2(currPos.y - lastPos.y, currPos.x - lastPos.x) * Mathf.Rad2Deg;

		// Both screen points are projected onto the ground plane; moving the camera by the
		// negative difference keeps the ground under the finger.
		Vector3 deltaMovement = GetWorldPos(currPos) - GetWorldPos(lastPos);
		// The last drag delta is kept as the starting inertia speed for Loop after OnMoveEnd.
		this.speedX = deltaMovement.x;
		this.speedY = deltaMovement.z;
		this.MoveCamera(-deltaMovement);
		this.Center();
		this.SyncTilesPosition();
		this.SyncGroundPosition();
		ShowResourceBound();
	}

	private void ShowResourceBound() 
	{
		int centerX = Utils.NormalizeIndex(center.x, MapConstants.CYCLE_X);
		int centerY = Utils.NormalizeIndex(center.y, MapConstants.CYCLE_Y);
		int level = MapProxy.Instance.GetResourceBound(centerX, centerY);
		// After Hide or at start the first level is only recorded; later changes of zone level
		// send a notification.
		if (currentLevel == -1) {
			currentLevel = level;
		} else if (currentLevel != level) {
			currentLevel = level;
			string key = "resource.zone.level.value";
			string cont = I18n.T(key, new Dictionary<string, object> {{"level", level}});
			Facade.Instance.SendNotification(new TransferIconNotification(cont));
		}
	}

	public void OnMoveEnd()
	{
		// Enables inertia, which continues with the speed from the last Move call.
		this.loop = true;
	}



	private Vector3 GetWorldPos(Vector2 screenPos)
	{
		// Builds a point in camera space at depth Screen.height / 2 offset from the screen centre,
		// converts it to world space and casts a ray from the camera through it.
		float distance = (float)Screen.height / 2;
		Vector3 target = new Vector3(screenPos.x - Screen.width / 2f, screenPos.y - Screen.height / 2f, distance);
		target = this.curCamera.transform.TransformPoint(target);

		Ray screenRay = new Ray(this.curCamera.transform.position, target - this.curCamera.transform.position);

		float dist = 0f;

		if (this.mPlane.Raycast(screenRay, out dist))
		{
			return screenRay.GetPoint(dist);
		}
		// Returns zero when the ray misses the plane.
		return Vector3.zero;
	}

	private void MoveCamera(Vector3 trans)
	{
		Vector3 span = new Vector3(trans.x, 0, trans.z);
		Vector3 target = this.curCamera.transform.localPosition;
		target += span;
		this.curCamera.transform.localPosition = target;
		this.LimitedCamera();
	}

	/// <summary>
	/// Computes pixel positions of the server's corner cells; when the centre already sits on a
	/// border row or column, the matching corners are replaced by the centre's own position so the
	/// camera cannot pass that border.
	/// </summary>
	private void LimitedCamera()
	{
		if (ServerProxy.Instance == null) {
			return;
		}
		var minX = ServerProxy.Instance.GetCurrentServerVO().minX;
		var maxX = ServerProxy.Instance.GetCurrentServerVO().maxX;
		var minY = ServerProxy.Instance.GetCurrentServerVO().minY;
		var maxY = ServerProxy.Instance.GetCurrentServerVO().maxY;
		var coordLB = new MapCoord(minX, minY);
		var coordRB = new MapCoord(maxX, minY);
		var coordRT = new MapCoord(minX, maxY);
		var coordLT = new MapCoord(maxX, maxY);
		Vector3 LB = layout.MapCoordToPixel(coordLB.x, coordLB.y) + CameraOffset;
		Vector3 RB = layout.MapCoordToPixel(coordRB.x, coordRB.y) + CameraOffset;
		Vector3 LT = layout.MapCoordToPixel(coordLT.x, coordLT.y) + CameraOffset;
		Vector3 RT = layout.MapCoordToPixel(coordRT.x, coordRT.y) + CameraOffset;

		Center();
		if (center.y == minY)
		{
			LB = layout.MapCoordToPixel(center.x, center.y) + CameraOffset;
			RB = layout.MapCoordToPixel(center.x, center.y) + CameraOffset;
		}

		if (center.x == maxX)
		{
			LT = layout.MapCoordToPixel(center.x, center.y) + CameraOffset;
			RB = layout.MapCoordToPixel(center.x, center.y) + CameraOffset;
		}

		if (center.x == minX)
		{
			LB = layout.MapCoordToPixel(center.x, center.y) + CameraOffset;
			RT = layout.MapCoordToPixel(center.x, center.y) + CameraOffset;
		}

		if (center.y == maxY) 
		{
			RT = layout.MapCoordToPixel(center.x, center.y) + CameraOffset;
			LT = layout.MapCoordToPixel(center.x, center.y) + CameraOffset;
		}

		var newpos = this.curCamera.transform.localPosition;
		// x is clamped between LB.x and LT.x, and z between RT.z and RB.z, as the corner variables
		// were assigned above.
		newpos.x = Mathf.Clamp(newpos.x, LB.x, LT.x);
		newpos.z = Mathf.Clamp(newpos.z, RT.z, RB.z);
		this.curCamera.transform.localPosition = newpos;
	}

	public void PlayBuildingAnimation(GKClient.AllianceBuildingVO vo, int localX, int localY)
	{
        // Only flags the request; Update plays it once the cell at these local coordinates is
        // displayed with the alliance type.
        isPlayBuildingAnimation = true;
		this.vo = vo;
		this.buildingX = localX;
		this.buildingY = localY;
	}

	public void PlayInvokeBuildingAnimation(GKClient.AllianceBuildingVO vo, int localX, int localY)
	{
		isInvokeBuildingAnimation = true;
		this.vo = vo;
		buildingX = localX;
		buildingY = localY;
	}

	public void Update() {
		// Each pending animation waits across frames until the target cell exists with the
		// expected type, then fires once and clears the shared vo.
		if (isPlayBuildingAnimation && null != this.vo) {
			HexCell hexCell = FindCell(this.buildingX,this.buildingY);
			if (hexCell != null && hexCell.obj_type == (int)GKDataDef.MAP_CANTIMPORT_FIXED_POINT.ALLIANCE) {
				hexCell.PlayAllianceBuildingAnim();
				isPlayBuildingAnimation = false;
				this.vo = null;
			}
		}
		if (isInvokeBuildingAnimation && null != this.vo) {
			HexCell hexCell = FindCell(this.buildingX,this.buildingY);
			if (hexCell != null && hexCell.obj_type != (int)GKDataDef.MAP_CANTIMPORT_FIXED_POINT.ALLIANCE) {
				hexCell.PlayInvokeAllianceBuildingAnim();
				isInvokeBuildingAnimation = false;
				this.vo = null;
			}
		}

		// Inertia sets this when it stops, so the data request for the final centre goes out on
		// the next frame.
		if (shouldRequestJson)
		{
			this.shouldRequestJson = false;
			Center();
			requestMapDataHandler(this,
				new UpdateMapEvent(center.x, center.y, GKGameVO.CurrentKid));
		}
		if (gesture != null) {
			gesture.Update();
		}
		// While a march line is followed, the camera jumps to its current position each frame.
		if (marchLine.currentMarchLine != null)
		{
			FollowMarchLine(marchLine.currentMarchLine);
		}
		Loop();
	}

	private bool loop = false;
	private float speedX = 0;
	private float speedY = 0;

	private void Loop()
	{
		if (this.loop)
		{
			// Inertia ends once both speeds drop below 0.1; from a speed of 10, multiplying by
			// 0.85 each frame takes 29 frames to get there.
			if (Mathf.Abs(this.speedX) < 0.1 && Mathf.Abs(this.speedY) < 0.1)
			{
				this.loop = false;
				Center();
				this.shouldRequestJson = true;
				return;
			}
			this.speedX *= friction;
			this.speedY *= friction;
			Vector3 deltaMovement = new Vector3(this.speedX, 0, this.speedY);
			
			this.MoveCamera(-deltaMovement);
			this.Center();
			this.SyncTilesPosition();
			this.SyncGroundPosition();
		}
	}

	public void MoveWorldPos(Vector3 currPos, Vector3 lastPos)
	{
		// Resets camera tilt and places it cameraHeight above the given world point before syncing
		// and requesting data.
		this.curCamera.transform.localRotation = Quaternion.Euler((float)this.cameraAngle, 0, 0);
		this.curCamera.transform.localPosition = currPos + CameraOffset;
		this.waterManager.Goto();
		Center();
		this.SyncTilesPosition();
		this.SyncGroundPosition();
		requestMapDataHandler(this, new UpdateMapEvent(center.x, center.y, GKGameVO.CurrentKid));
	}

	public void MoveCameraPos(Vector3 pos)
	{
		// Sets the world position directly, unlike MoveWorldPos, so no height offset is added.
		this.curCamera.transform.position = pos;
		this.Center();
		this.SyncTilesPosition();
		this.SyncGroundPosition();
		requestMapDataHandler(this, new UpdateMapEvent(center.x, center.y, GKGameVO.CurrentKid));
	}

	private bool _isFollowingLine = false;
	public bool isFollowingLine
	{
		get{ return _isFollowingLine; }
	}

	public void FollowMarchLine(MarchLine line)
	{
		Facade.Instance.SendNotification(new UpdateMenuListPosNotification(line.currentPos, line));
		this.MoveWorldPos(line.currentPos, line.lastPos);
	}


	public void StartMarchLine(MarchLine marchLine)
	{
		// Setting currentMarchLine is what makes Update follow the line each frame;
		// StopFollowMarchLine clears it.
		this._isFollowingLine = true;
		this.marchLine.currentMarchLine = marchLine;
	}

	public void StopFollowMarchLine()
	{
		this._isFollowingLine = false;
		this.marchLine.currentMarchLine = null;
	}

	public void Hit(Vector2 position)
	{
		Ray ray = curCamera.ScreenPointToRay(position);
		RaycastHit hit;
		UICamera ca = UICamera.list[0];
		// The raycast runs only when the first UI camera has mouse or touch input enabled, and
		// hits only layers the map camera renders.
		if(ca.useMouse || ca.useTouch)
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, curCamera.cullingMask))
		{
			HitSlot(hit);
		}		
	}

	private void HitSlot(RaycastHit raycastHit)
	{
		int worldX = 0;
		int worldY = 0;
		HexCell cell = null;

		// A hit under an object named king resolves to the displayed cell at the map middle
		// instead of the hit object.
		if(raycastHit.transform.parent.name == "king") {
			cell = displayList.Find(h => {return h.localX ==  GKClient.MapVO.MIDDLE.x && h.localY ==  GKClient.MapVO.MIDDLE.y;});
		}else{
			cell = raycastHit.transform.GetComponent<HexCell>();
		}

		if (cell == null) {
			return;
		}

		cell.SendMessage("ClickSlot", 0, SendMessageOptions.DontRequireReceiver);

		worldX = cell.worldx;
		worldY = cell.worldy;

		GKClient.MapCellVO vo = mapvo.GetCell(worldX,worldY);

		// The middle cell's data is forced to the king castle type before selection and the click
		// event.
		if(vo != null && vo.localX == GKClient.MapVO.MIDDLE.x && vo.localY == GKClient.MapVO.MIDDLE.y) {
			vo.obj_type = (int)GKDataDef.MAP_CANTIMPORT_FIXED_POINT.KING_CASTLE;
		}

		if (vo != null)
		{
			SelectCell(cell);
			// Remembered so UpdateMapData can reselect it when a resource update for this cell
			// arrives.
			currentSelectCell = cell;

			if (isBlock(vo)) return;

			UpdateMapEvent data = new UpdateMapEvent(worldX, worldY, GKGameVO.CurrentKid, null, vo);
			data.worldPos = cell.transform.position;
			this.clickTerrainHandler(this, data);

		}
	}

	HexCell currentSelectCell;

	public void SelectCell(HexCell cell)
	{
		this.selectCell.Show(cell.tile);
	}

	private float friction = 0.85f;

	public void Scale(float acscale, bool refresh = true)
	{
		// Multiplies the current scale and clamps it; at scale 1.2 a factor of 1.5 gives 1.8,
		// clamped to 1.5.
		this.scale = Mathf.Clamp(this.scale * acscale, ScaleMin, ScaleMax);
	}

	public void TweenScale(float scale)
	{
		// Unlike Scale, this sets the value without clamping.
		this.scale = scale;
	}

	public MapLayout Layout
	{
		get { return this.layout; }
	}

	#region March Line
	public void UpdateMarch(List<GKClient.MarchLineVO> list)
	{
		this.marchLine.UpdateMarchLine(list, this.layout);
	}

	public void RemoveMarch(GKClient.MarchLineVO marchline)
	{
		this.marchLine.RemoveMarch(marchline.obj_id);
	}

	#endregion

	private bool isBlock(GKClient.MapCellVO mapCell)
	{
		return false;
	}

	public void SetMapVO(GKClient.MapVO mapVO)
	{
		this.mapvo = mapVO;
	}

	public bool isMapLoading { get; set; }

	public void UpdateMapMonster()
	{
		foreach (var item in displayList)
		{
			if (item.isMonster)
			{
				item.setMonsterProgress();
			}
		}
	}

	private void OnDestroy()
	{
	}

	public void initSetting()
	{
		// Runs once; later calls return immediately.
		if (isInitSetting)
		{
			return;
		}

		BASE_DPI = 326f;
		ScaleMin = 1f;
		ScaleMax = 1.5f;

		float width = 1334;
		float height = 750;
		if (ScreenInfo.IsIphoneX)
		{
			width = 1334 * 750 / ScreenInfo.DESIGN_IPHONE_X_HEIGHT;
		}

		// With width 1334 and ScaleMax 1.5: radiusX = ceil(2001 / 346.4 + 0.5) = 7, radiusY =
		// ceil(923 / 300 + 1) = 5.
		radiusX = Mathf.CeilToInt(width * ScaleMax / 346.4f + 0.5f);
		radiusY = Mathf.CeilToInt((height * ScaleMax - 202) / 300f + 1);

		// With those radii, cacheMax = 15 × 11 = 165 and each pool fill step adds ceil(3.3) = 4
		// cells.
		cacheMax = (radiusX * 2 + 1) * (radiusY * 2 + 1);
		addDisplayPoolCount = Mathf.CeilToInt(0.02f * cacheMax);
		isInitSetting = true;

	}
	//初始化缓存池填充
	public void initDisplayPool()
	{
		initSetting();
		
		if (!this.IsInvoking("setDisplayPool"))
		{
			// Fills the pool a few cells every 0.02 seconds instead of all at once; the IsInvoking
			// check prevents a second repeating call.
			this.InvokeRepeating("setDisplayPool", 0.02f, 0.02f);
		}
	}

	public void setDisplayPool()
	{
		// From an empty pool of cap 165, 41 steps reach 164, the next step creates 4 but keeps
		// only 1 and destroys 3, and the step after that stops the repeat.
		if(displayPool.Count < cacheMax)
		{
			for (int i=0; i<addDisplayPoolCount; i++)
			{
				HexCell h = InstantiateHexCell();
				addDisplayPool(h);
			}
		}
		else
		{
			stopInitDisplayPool();
		}

	}

	public void stopInitDisplayPool()
	{
		if (this.IsInvoking("setDisplayPool"))
		{
			this.CancelInvoke("setDisplayPool");
		}
	}

	private void addDisplayPool(HexCell h)
	{
		// The pool never holds more than cacheMax cells; extras are destroyed.
		if (displayPool.Count < cacheMax)
		{
			resetHexCell(h);
			displayPool.Push(h);
		}
		else
		{
			Destroy(h.gameObject);
		}
	}

	private HexCell getHexCellFromPool()
	{
		HexCell h = null;
		if (displayPool.Count > 0)
		{
			h = displayPool.Pop();
		}
		else
		{
			// An empty pool falls back to creating a new cell.
			h = InstantiateHexCell();
		}
		return h;
	}

	private HexCell InstantiateHexCell()
	{
		HexCell h = Instantiate(hexCellPrefab);
		h.transform.parent = this.transform;
		h.transform.Reset();
		return h;
	}

	private void resetHexCell(HexCell h)
	{
		h.gameObject.SetActive(false);
		// Moving the cell to a far coordinate keeps it from matching any visible coordinate in
		// DisplayHex lookups.
		h.setWorldCoord(0x7fffffff - 100, 0x7fffffff - 100);
		h.name = "dirty";
		h.ResetTeleportAnim();
		h.ResetAllianceBuildingAnim();
		h.ResetInvokeAllianceBuildingAnim();
	}

	//清除缓存池对象
	public void clearHexCell()
	{
		// Destroys only pooled cells and march line objects; cells still in displayList are left
		// as they are.
		while (displayPool.Count > 0)
		{
			var item = displayPool.Pop().gameObject;
			Destroy(item);
			item = null;
		}

		foreach( var pair in marchLine.marchLineDic)
		{
			var item = marchLine.marchLineDic[pair.Key].gameObject;
			Destroy(item);
			item = null;
		}
		marchLine.marchLineDic.Clear();
	}

	public class UpdateMapEvent : EventArgs
	{
		public GKClient.MapCellVO vo = null;

		private int _localX = 0;
		private int _localY = 0;

		public int worldX = 0;
		public int worldY = 0;

		public Vector3 worldPos;

		public List<MapCoord> visibleList;
		
		public UpdateMapEvent(int worldX, int worldY, int kid, List<MapCoord> visibleList = null, GKClient.MapCellVO vo = null)
		{
			this.worldX = worldX;
			this.worldY = worldY;
			
			// Local coordinates wrap the world coordinates by the map cycle sizes.
			_localX = Utils.NormalizeIndex(this.worldX, MapConstants.CYCLE_X);
			_localY = Utils.NormalizeIndex(this.worldY, MapConstants.CYCLE_Y);
			
			this.vo = vo;
			this.visibleList = visibleList;
		}

		public int localX { get { return _localX; } }
		public int localY { get { return _localY; } }
	}

	class DisplayData
	{
		public MapCoord localCoord = new MapCoord();
		public MapCoord worldCoord = new MapCoord();
		public bool dirty = false;
		public GameObject obj = null;
		public HexCell tile = null;
	}
}
