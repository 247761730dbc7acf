/*
 * Mediates the storage box list: it sets the title, loads the chosen tab type and turns clicks
 * from the view into screens for the clicked item. Materials open the material tab screen,
 * equipment the inlay detail and gems the combine screen, all in the view's window; a locked slot
 * opens the quick get-and-use window for the slot-unlock item. Equipment slot and equip-change
 * notifications refresh the equipment data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;
using SELSAVIO.I18N;
using GKClient;

public class StorageBoxListViewMediator : GKContentMediator {
    public new const string NAME = "StorageBoxListViewMediator";

    public StorageBoxListViewMediator(object viewComponent)
    : base(NAME, viewComponent) { }


    public override void OnRegister ()
	{
		base.OnRegister ();
		StorageView.OnClickItemHandler += OnClickItem;
		StorageView.OnClickLockHandler += OnClickLock;
	}

	public override void OnRemove ()
	{
		base.OnRemove ();
		StorageView.OnClickItemHandler -= OnClickItem;
		StorageView.OnClickLockHandler -= OnClickLock;
	}

	protected override void OnCreate (object data)
	{
        SetTitle(I18n.T("common.storage_box"));
        // Data is a boxed int tab type; null picks type 0.
        int type = data == null ? 0 : (int) data;
		StorageView.InitStorageBoxData(type);
	}

	private void OnClickItem (GKClientVO vo)
	{
		// The view's current tab picks the screen; a tab matching none of these does nothing.
		if (StorageView.CurrentTab == StorageBoxListView.StorageTAB.MATERIAL) {
			StorageView.window.ShowContent ("equip_meterials_tab_content", vo);
		} else if (StorageView.CurrentTab == StorageBoxListView.StorageTAB.EQUIP) {
            StorageView.window.ShowContent ("equip_inlay_detail_content", new EquipInlayData((EquipVO)vo, true));
		} else if (StorageView.CurrentTab == StorageBoxListView.StorageTAB.GEM) {
			StorageView.window.ShowContent ("equip_materials_combine_content", vo);
		}
    }
	private void OnClickLock() {
        int[] ids = new int[] { ItemProxy.ID_UNLOCK_STORAGEBOX_SLOT };
        GetAndUseItemData param = new GetAndUseItemData(ids, null, string.Empty);
        QuickWindow.instance.Show("getanduse_item_content", param);
	}

	private void RefreshEquipTabView() {
		// Does nothing when the view component is missing or not a StorageBoxListView.
		if (StorageView != null) {
			StorageView.UpdateEquipmentData ();
		}
	}

	public override IDictionary<string, Action<SELSAVIO.MVC.INotification>> ListNotificationInterests () {
		var dic = new Dictionary<string, Action<SELSAVIO.MVC.INotification>> ();
		// Both notifications lead to the same equipment refresh.
		dic.Add("update_equipment_slot", (arg) => {
			RefreshEquipTabView();
		});
		dic.Add("player_equip_change", (arg) => {
			RefreshEquipTabView();
		});
		return dic;
	}

	public StorageBoxListView StorageView { get { return ViewComponent as StorageBoxListView; } }
}
