using System;
using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// Switches the map view: on at the cell asked for (showMapNotification, whose callback runs once
/// it shows), off under the cloud cover when the city takes its place (the cover's callback then
/// goes on). Draws the player's marches as they set out, turn round and end, and places alliance
/// buildings (enter_place_mode, exit_place_mode); the player's fog towers lift the fog.
/// </summary>
public class MapMediator : Mediator
{
	public new const string NAME = "MapMediator";

	public MapMediator (object viewComponent) : base (NAME, viewComponent)
	{
	}

	private Map Map {
		get { return ViewComponent as Map; }
	}

	public override IDictionary<string, Action<INotification>> ListNotificationInterests ()
	{
		Dictionary<string, Action<INotification>> dict = new Dictionary<string, Action<INotification>> ();
		dict.Add ("showMapNotification", ShowMap);
		dict.Add ("hideMapNotification", HideMap);
		dict.Add ("worker_doing", UpdateMarch);
		dict.Add ("finishworker", RemoveMarch);
		dict.Add ("enter_place_mode", EnterPlaceMode);
		dict.Add ("exit_place_mode", ExitPlaceMode);
		dict.Add ("update_map_fog", UpdateMapFog);
		return dict;
	}

	private void ShowMap (INotification obj)
	{
		SearchMapNotification notify = obj as SearchMapNotification;
		Map.gameObject.SetActive (true);
		if (notify.callback != null) {
			notify.callback ();
		}
	}

	private void HideMap (INotification obj)
	{
		CloudNotication notify = obj as CloudNotication;
		Map.gameObject.SetActive (false);
		if (notify.callback != null) {
			notify.callback ();
		}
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
	/// Placing an alliance building starts where it stands, or at the player's city for one not yet
	/// placed (where the map was sent).
	/// </summary>
	private void EnterPlaceMode (INotification obj)
	{
		GKClient.AllianceBuildingVO vo = obj.Body as GKClient.AllianceBuildingVO;
		int x = vo.HavePlace ? vo.x : CityProxy.Instance.City.xCoord;
		int y = vo.HavePlace ? vo.y : CityProxy.Instance.City.yCoord;
		Map.dragLayer.EnterPlace (vo, x, y);
	}

	private void ExitPlaceMode (INotification obj)
	{
		Map.dragLayer.ExitPlace (null, 0, 0);
	}
	/// <summary>
	/// The fog lifts from the cells within a fog tower's range of each of the player's towers; the
	/// cells on show are drawn again.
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
}
