using System;
using System.Collections.Generic;
using GKView;
using SELSAVIO.MVC;
using UnityEngine;

/// <summary>
/// Switches the city view: on when the city is to show, off under the cloud cover when the map
/// takes its place (the cover's callback then goes on). It puts each building of the city on its
/// slot (bare ground where none stands) and the builders on the HUD, answers a tapped slot (the
/// build list for ground, the building's circle menu), goes to a slot when asked and marks the
/// buildings that can be upgraded.
/// </summary>
public class CityMediator : Mediator
{
	public new const string NAME = "CityMediator";

	public CityMediator (object viewComponent) : base (NAME, viewComponent)
	{
	}

	private City City {
		get { return ViewComponent as City; }
	}

	public override void OnRegister ()
	{
		City.OnClickSlot += OnClickSlot;
		// Only the building slots, named by their ids (the dragon's point has its own slot).
		foreach (Slot slot in City.Slots.FindAll (s => Utils.IsInt (s.name))) {
			ShowSlot (slot);
		}
		CityProxy.Instance.SeedWorkers (CityProxy.Instance.workers);
	}

	public override void OnRemove ()
	{
		City.OnClickSlot -= OnClickSlot;
	}

	private static BuildingVO FindBuilding (int slotId)
	{
		return CityProxy.Instance.City.Buildings.Find (b => b.slot == slotId);
	}

	private Slot FindSlot (int slotId)
	{
		return City.Slots.Find (s => s.Id == slotId);
	}

	/// <summary>
	/// The slot holds its building, named after its type, or bare ground (type -1). NGUI's camera
	/// over the city sends a finger's tap on it as a click: the slot plays the tap, which tells the
	/// city.
	/// </summary>
	private void ShowSlot (Slot slot)
	{
		BuildingVO vo = FindBuilding (slot.Id);
		int type = vo != null ? vo.type_id : (int)BuildingConstants.GROUND;
		if (slot.Building != null && slot.Building.type_id == type) {
			return;
		}
		slot.RemoveBuilding ();
		BaseBuilding building = new GameObject (vo != null ? vo.type_name : "ground").AddComponent<BaseBuilding> ();
		building.type_id = type;
		slot.AddBuilding (building);
		UIEventListener.Get (building.gameObject).onClick = go => slot.AddHitEffect (go);
	}

	private void UpdateBuilding (INotification obj)
	{
		UpdateBuildingNotication notify = obj as UpdateBuildingNotication;
		Slot slot = FindSlot (notify.BuildingVO.slot);
		if (slot != null) {
			ShowSlot (slot);
		}
	}

	private void OnClickSlot (int slotId)
	{
		BuildingVO vo = FindBuilding (slotId);
		if (vo == null) {
			GKFrameManager.Instance.Show ("buildingList", "buildinglist", slotId);
			return;
		}
		MenuListItemVO menu = new MenuListItemVO ();
		menu.titles [0] = SELSAVIO.I18N.I18n.T ("building." + vo.type_name + ".name") + " " + SELSAVIO.I18N.I18n.T ("common.lv") + vo.level;
		menu.Add (new MenuItemVO (SELSAVIO.I18N.I18n.T ("common.upgrade"), string.Empty, MenuItemIcoConstants.UPGRADE, () => {
			GKFrameManager.Instance.Show ("buildingDetail", "buildingdetail", vo);
		}));
		menu.Add (new MenuItemVO (SELSAVIO.I18N.I18n.T ("common.info"), string.Empty, MenuItemIcoConstants.BUILDING_INFO, () => {
			GKFrameManager.Instance.Show ("buildingInfo", "buildinginfo", vo);
		}));
		switch ((BuildingConstants)vo.type_id) {
		case BuildingConstants.EMBASSY:
			menu.Add (new MenuItemVO (SELSAVIO.I18N.I18n.T ("common.reinforce"), string.Empty, MenuItemIcoConstants.VIEW_REINFORCE, () => {
				GKFrameManager.Instance.Show ("embassy_dialog", "embassy_content");
			}));
			break;
		case BuildingConstants.BLACKSMITH:
			menu.Add (new MenuItemVO (SELSAVIO.I18N.I18n.T ("common.storage_box"), string.Empty, MenuItemIcoConstants.STORAGE_BOX, () => {
				GKFrameManager.Instance.Show ("storagebox_dialog", "storagebox_content");
			}));
			break;
		}
		Slot slot = FindSlot (slotId);
		SendNotification (new ShowMenuListNotification (menu, slot.transform.position, slot));
	}

	/// <summary>
	/// The camera comes over the slot.
	/// </summary>
	private Slot LookAtSlot (int slotId)
	{
		Slot slot = FindSlot (slotId);
		if (slot != null) {
			LookAt (slot.transform.position);
		}
		return slot;
	}

	private void LookAt (Vector3 pos)
	{
		City.cityCamera.transform.position = new Vector3 (pos.x, pos.y, City.cityCamera.transform.position.z);
	}

	/// <summary>
	/// The city shows the slot and taps what stands on it.
	/// </summary>
	private void GotoSlot (INotification obj)
	{
		Slot slot = LookAtSlot ((obj as GotoSlotNotication).slot);
		if (slot != null && slot.Building != null) {
			slot.AddHitEffect (slot.Building.gameObject);
		}
	}

	/// <summary>
	/// The camera comes over the dragon's spot, where the egg waits for the player's tap.
	/// </summary>
	private void GotoDragon (INotification obj)
	{
		LookAt (City.dragonPoint.transform.position);
	}

	private void MoveSlot (INotification obj)
	{
		MoveSlotNotication notify = obj as MoveSlotNotication;
		LookAtSlot (notify.slot);
		if (notify.callback != null) {
			notify.callback ();
		}
	}

	/// <summary>
	/// A building that can be upgraded carries an arrow (upgradeArrow) until it no longer can.
	/// </summary>
	private void CheckBuildingUpgrade (INotification obj)
	{
		CheckBuildingUpgradeNotification notify = obj as CheckBuildingUpgradeNotification;
		foreach (BuildingVO vo in CityProxy.Instance.City.Buildings) {
			Slot slot = notify.buildingIds.Contains (vo.id) ? FindSlot (vo.slot) : null;
			if (slot == null || slot.Building == null) {
				continue;
			}
			Transform arrow = slot.Building.transform.Find ("upgradeArrow");
			if (arrow == null) {
				arrow = new GameObject ("upgradeArrow").transform;
				arrow.parent = slot.Building.transform;
			}
			arrow.gameObject.SetActive (notify.active);
		}
	}

	public override IDictionary<string, Action<INotification>> ListNotificationInterests ()
	{
		Dictionary<string, Action<INotification>> dict = new Dictionary<string, Action<INotification>> ();
		dict.Add ("showCityNotification", ShowCity);
		dict.Add ("hideCityNotification", HideCity);
		dict.Add (UpdateBuildingNotication.NAME, UpdateBuilding);
		dict.Add (GotoSlotNotication.NAME, GotoSlot);
		dict.Add ("goto_dragon_position_fte", GotoDragon);
		dict.Add (MoveSlotNotication.NAME, MoveSlot);
		dict.Add (CheckBuildingUpgradeNotification.NAME, CheckBuildingUpgrade);
		return dict;
	}

	private void ShowCity (INotification obj)
	{
		City.gameObject.SetActive (true);
	}

	private void HideCity (INotification obj)
	{
		CloudNotication notify = obj as CloudNotication;
		City.gameObject.SetActive (false);
		if (notify.callback != null) {
			notify.callback ();
		}
	}
}
