using System;
using System.Collections.Generic;
using GKClient;
using GKView;
using SELSAVIO.I18N;
using SELSAVIO.MVC;

/// <summary>
/// Switches the map view: on at the cell asked for (showMapNotification, whose callback runs once
/// it shows), off under the cloud cover when the city takes its place (the cover's callback then
/// goes on). It hands the map's events on: an area of cells coming into view is asked of the
/// server once (again after the map is shown anew), the cells read are drawn, and a tapped cell
/// shows the circle menu of its kind. Draws the player's marches as they set out, turn round and
/// end (and follows one whose bar is tapped), places alliance buildings (enter_place_mode,
/// exit_place_mode), lets the player's fog towers lift the fog, and offers the city's move to a cell
/// chosen for it.
/// </summary>
public class MapMediator : Mediator
{
	public new const string NAME = "MapMediator";

	private HashSet<string> askedAreas = new HashSet<string> ();
	private bool shown;
	private MapCellVO menuCell;
	private MapCellVO callbackCell;
	private Action callback;

	public MapMediator (object viewComponent) : base (NAME, viewComponent)
	{
	}

	private Map Map {
		get { return ViewComponent as Map; }
	}

	public override void OnRegister ()
	{
		Map.hexLayer.requestMapDataHandler += RequestMapData;
		Map.hexLayer.moveHandler += MoveMap;
		Map.hexLayer.clickTerrainHandler += ClickTerrain;
	}

	public override void OnRemove ()
	{
		Map.hexLayer.requestMapDataHandler -= RequestMapData;
		Map.hexLayer.moveHandler -= MoveMap;
		Map.hexLayer.clickTerrainHandler -= ClickTerrain;
	}

	public override IDictionary<string, Action<INotification>> ListNotificationInterests ()
	{
		Dictionary<string, Action<INotification>> dict = new Dictionary<string, Action<INotification>> ();
		dict.Add ("showMapNotification", ShowMap);
		dict.Add ("hideMapNotification", HideMap);
		dict.Add ("update_map_data", UpdateMapData);
		dict.Add ("worker_doing", UpdateMarch);
		dict.Add ("finishworker", RemoveMarch);
		dict.Add (ClickMarchLineNotication.NAME, FollowMarch);
		dict.Add ("enter_place_mode", EnterPlaceMode);
		dict.Add ("exit_place_mode", ExitPlaceMode);
		dict.Add ("update_map_fog", UpdateMapFog);
		dict.Add ("relocate_city_select", RelocateCitySelect);
		return dict;
	}

	/// <summary>
	/// Goes to the cell of the notification's kingdom (the current one when it names none), whose
	/// menu shows (and whose callback runs) once its area is read when the notification asks for
	/// it; -1 keeps the map where it was, or shows the player's castle the first time.
	/// </summary>
	private void ShowMap (INotification obj)
	{
		SearchMapNotification notify = obj as SearchMapNotification;
		Map.gameObject.SetActive (true);
		int x = notify.localX, y = notify.localY;
		if (x < 0 || y < 0) {
			x = shown ? Map.hexLayer.center.x : CityProxy.Instance.City.xCoord;
			y = shown ? Map.hexLayer.center.y : CityProxy.Instance.City.yCoord;
		}
		MapCellVO cell = new MapCellVO (x, y, notify.kid > 0 ? notify.kid : GKGameVO.kid);
		if (!shown) {
			Map.hexLayer.waterManager.play (Map.hexLayer.ScaleMax);
		}
		shown = true;
		menuCell = notify.isShowMenu && notify.localX >= 0 && notify.localY >= 0 ? cell : null;
		askedAreas.Clear ();
		Map.hexLayer.RecenterMap (cell.worldx, cell.worldy);
		// What waits for the map there runs once its cell is read.
		callbackCell = cell;
		callback = notify.callback;
	}

	private void HideMap (INotification obj)
	{
		CloudNotication notify = obj as CloudNotication;
		Map.gameObject.SetActive (false);
		if (notify.callback != null) {
			notify.callback ();
		}
	}

	private void RequestMapData (object sender, EventArgs e)
	{
		HexLayer.UpdateMapEvent data = e as HexLayer.UpdateMapEvent;
		RequestArea (data.worldX, data.worldY);
	}

	/// <summary>
	/// The view moved: the areas of the cells now on screen are asked for, the middle one first.
	/// </summary>
	private void MoveMap (object sender, EventArgs e)
	{
		HexLayer.UpdateMapEvent data = e as HexLayer.UpdateMapEvent;
		RequestArea (data.worldX, data.worldY);
		foreach (MapCoord coord in data.visibleList) {
			RequestArea (coord.x, coord.y);
		}
	}

	private void RequestArea (int worldX, int worldY)
	{
		int kid = ServerProxy.Instance.GetKingDomByWorldCoord (worldX, worldY);
		ServerVO server = ServerProxy.Instance.servers.Find (s => s.kid == kid);
		if (server == null) {
			return;
		}
		int x = worldX - server.minX, y = worldY - server.minY;
		x -= x % MapConstants.CHUNK_X;
		y -= y % MapConstants.CHUNK_Y;
		if (askedAreas.Add (kid + "_" + x + "_" + y)) {
			NetProxy.Instance.OnGetMapArea (x, y, kid);
		}
	}

	private void UpdateMapData (INotification obj)
	{
		List<MapCellVO> updateList = (obj as UpdateMapNotication).updateList;
		Map.hexLayer.UpdateMapData (updateList);
		UpdateMapFog (obj);
		if (callback != null && updateList.Exists (c => c.worldx == callbackCell.worldx && c.worldy == callbackCell.worldy)) {
			Action run = callback;
			callback = null;
			run ();
		}
		HexCell hex = menuCell == null ? null : Map.hexLayer.FindCell (menuCell.localX, menuCell.localY);
		MapCellVO cell = menuCell == null ? null : updateList.Find (c => c.worldx == menuCell.worldx && c.worldy == menuCell.worldy);
		if (hex != null && cell != null) {
			menuCell = null;
			HexLayer.UpdateMapEvent data = new HexLayer.UpdateMapEvent (cell.worldx, cell.worldy, cell.kid, null, cell);
			data.worldPos = hex.transform.position;
			ClickTerrain (Map.hexLayer, data);
		}
	}

	/// <summary>
	/// The circle menu of the tapped cell's kind, over the cell: a camp's attack, the throne's
	/// details, the player's own gathering, troops stationed (on a residence or the throne), an
	/// ally's castle or alliance building to reinforce, a resource's guarding monster, an empty
	/// cell's details.
	/// </summary>
	private void ClickTerrain (object sender, EventArgs e)
	{
		HexLayer.UpdateMapEvent data = e as HexLayer.UpdateMapEvent;
		MapCellVO cell = data.vo;
		MenuListItemVO menu = CellMenu (cell);
		bool stationed = cell.extraInfo != null && cell.extraInfo.troops != null && cell.IsOccupy;
		switch ((MapTypeConstants)cell.obj_type) {
		case (MapTypeConstants)MapSceneEntityType.CAMP:
			menu.Add (Item ("common.attack", MenuItemIcoConstants.ATTACK, () => Show ("map_barbarian_camp_content", cell)));
			break;
		case MapTypeConstants.THRONE:
			menu.Add (Item ("dialogs.throneinfo.title", MenuItemIcoConstants.THRONE_DETAILS, () => Show ("throne_info_content", cell)));
			if (stationed) {
				menu.Add (Item ("common.troopinfo", MenuItemIcoConstants.TROOP_INFO, () => Show ("map_resize_info", cell)));
			}
			break;
		case MapTypeConstants.RESIDE:
			if (stationed) {
				menu.Add (Item ("common.troopinfo", MenuItemIcoConstants.TROOP_INFO, () => Show ("map_resize_info", cell)));
			}
			break;
		case MapTypeConstants.CITY:
		case MapTypeConstants.ALLIANCE_BUILDING:
			if (cell.IsSameAlliance && !cell.IsBySelfOccupy) {
				int total = cell.extraInfo != null ? cell.extraInfo.total : 0;
				int used = cell.extraInfo != null ? cell.extraInfo.load : 0;
				EmbassyCapacityVO capacity = new EmbassyCapacityVO (total, used, cell.localX, cell.localY, cell.obj_id, cell.obj_type, cell.obj_typeid);
				menu.Add (Item ("common.reinforce", MenuItemIcoConstants.REINFORCE, () => Show ("reinforce_confirm", capacity, "popsmallwindow")));
			}
			break;
		case MapTypeConstants.NONE:
			menu.Add (Item ("common.details", MenuItemIcoConstants.TILE_DETAILS, () => Show ("map_dialog", cell, "popsmallwindow")));
			break;
		default:
			if (cell.isResource && cell.IsBySelfOccupy) {
				menu.Add (Item ("common.gathering", MenuItemIcoConstants.MARCH_GATHERING, () => Show ("mapgatherinfo", "map_gather_info", cell)));
			} else if (cell.isResource && !cell.IsOccupy && cell.kind > 0) {
				menu.Add (Item ("common.details", MenuItemIcoConstants.TILE_DETAILS, () => Show ("fte_monster_res_alert", cell, "popsmallwindow")));
			}
			break;
		}
		if (menu.menuList.Count > 0) {
			SendNotification (new ShowMenuListNotification (menu, data.worldPos, cell));
		}
	}

	private static MenuListItemVO CellMenu (MapCellVO cell)
	{
		MenuListItemVO menu = new MenuListItemVO ();
		menu.x = cell.localX;
		menu.y = cell.localY;
		menu.obj = cell;
		return menu;
	}

	private static MenuItemVO Item (string title, string spriteName, Action action)
	{
		return new MenuItemVO (I18n.T (title), string.Empty, spriteName, action);
	}

	/// <summary>
	/// A window named as its content, or as the content's code names it where it hides itself.
	/// </summary>
	private static void Show (string contentId, object data, string module = "popbigwindow")
	{
		Show (contentId, contentId, data, module);
	}

	private static void Show (string windowId, string contentId, object data, string module = "popbigwindow")
	{
		GKFrameManager.Instance.Show (windowId, contentId, data, module);
	}

	/// <summary>
	/// A march set out or turned round: its line is laid afresh from where it now sets out.
	/// </summary>
	private void UpdateMarch (INotification obj)
	{
		GKClient.Worker worker = (obj as WorkerNotication).worker;
		if (worker == null || worker.type != WorkerType.MARCH || !worker.isBusy) {
			return;
		}
		GKClient.MarchLineVO line = MarchProxy.Instance.GetMarchLine (worker);
		Map.hexLayer.RemoveMarch (line);
		Map.hexLayer.UpdateMarch (new List<GKClient.MarchLineVO> { line });
	}

	private void RemoveMarch (INotification obj)
	{
		GKClient.Worker worker = (obj as WorkerNotication).worker;
		if (worker != null && worker.type == WorkerType.MARCH) {
			Map.hexLayer.RemoveMarch (MarchProxy.Instance.GetMarchLine (worker));
		}
	}

	/// <summary>
	/// A tap on the bar of a march on its way: the map follows its line.
	/// </summary>
	private void FollowMarch (INotification obj)
	{
		Map.hexLayer.StartMarchLine (Map.hexLayer.marchLine.marchLineDic [(obj as ClickMarchLineNotication).worker.uid]);
	}

	/// <summary>
	/// Placing an alliance building starts where it stands, or at the player's city for one not yet
	/// placed (where the map was sent); meanwhile a finger drags the building, not the map.
	/// </summary>
	private void EnterPlaceMode (INotification obj)
	{
		GKClient.AllianceBuildingVO vo = obj.Body as GKClient.AllianceBuildingVO;
		int x = vo.HavePlace ? vo.x : CityProxy.Instance.City.xCoord;
		int y = vo.HavePlace ? vo.y : CityProxy.Instance.City.yCoord;
		Map.hexLayer.SetGestureEnabled (false);
		Map.dragLayer.EnterPlace (vo, x, y);
	}

	private void ExitPlaceMode (INotification obj)
	{
		Map.dragLayer.ExitPlace (null, 0, 0);
		Map.hexLayer.SetGestureEnabled (true);
	}

	/// <summary>
	/// The fog lifts from the cells within a fog tower's range of each of the player's towers (as
	/// they are told, and as cells are read); the cells on show are drawn again.
	/// </summary>
	private void UpdateMapFog (INotification obj)
	{
		int range = new GKView.MapTowerVO ().towerRange;
		foreach (HexCell item in Map.hexLayer.displayList) {
			GKClient.MapCellVO cell = MapProxy.Instance.MapVO.GetCell (item.worldx, item.worldy);
			if (cell == null) {
				continue;
			}
			if (MapFogProxy.Instance.viewpoints.Exists (p => Utils.IsInViewPoint (p.x, p.y, cell.localX, cell.localY, range))) {
				cell.IsView = true;
			}
			item.Show (cell, false);
		}
	}

	/// <summary>
	/// The city may move to the cell: the cell's menu offers the move with the item.
	/// </summary>
	private void RelocateCitySelect (INotification obj)
	{
		object[] args = obj.Body as object[];
		MapCellVO cell = args [0] as MapCellVO;
		int itemId = (int)args [1];
		MenuListItemVO menu = CellMenu (cell);
		menu.Add (Item ("common.relocate", MenuItemIcoConstants.TELEPORT, () => ItemProxy.Instance.useItem (itemId, 1, new int[] { cell.localX, cell.localY, 0 })));
		SendNotification (new ShowMenuListNotification (menu, Map.hexLayer.ConvertHexToWorldPos (new MapCoord (cell.worldx, cell.worldy)), cell));
	}
}
