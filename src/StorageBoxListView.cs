using System;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;
using GKClient;

/// <summary>
/// The storage box: three tabs (materials, equipment, gems), each a list of rows of cells
/// (StorageBoxItem). The equipment tab holds the player's slots (PlayerProxy.equipSlot) and one
/// locked slot after them. A tap on a cell tells which item (OnClickItemHandler), a tap on the
/// locked slot asks to unlock it (OnClickLockHandler).
/// </summary>
[ContentID("storagebox_content")]
[RegisterAttribute(typeof(StorageBoxListViewMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class StorageBoxListView : GKContent
{
	public enum StorageTAB
	{
		MATERIAL = 0,
		EQUIP = 1,
		GEM = 2,
	}

	/// <summary>
	/// A cell's id when it is empty, and when it is locked (as StorageBoxItem reads them).
	/// </summary>
	private const int EMPTY_ID = -9999;
	private const int LOCKED_ID = -99999;
	private const int CELLS_PER_ROW = 5;

	public UIButton btnMaterial;
	public UIButton btnEquip;
	public UIButton btnGem;
	public GKListView listView;
	public StorageBoxListGridItem rowTemplate;
	public StorageBoxItem cellTemplate;

	public event Action<GKClientVO> OnClickItemHandler;
	public event Action OnClickLockHandler;

	public StorageTAB CurrentTab { get; private set; }

	private readonly List<GKClientVO> items = new List<GKClientVO>();

	public void InitStorageBoxData(int type)
	{
		listView.itemForRowAtIndexPath = ItemForRowAtIndexPath;
		listView.numOfRows = list => (items.Count + CELLS_PER_ROW - 1) / CELLS_PER_ROW;
		ShowTab((StorageTAB)type);
	}

	public void OnClickMaterialTab()
	{
		ShowTab(StorageTAB.MATERIAL);
	}

	public void OnClickEquipTab()
	{
		ShowTab(StorageTAB.EQUIP);
	}

	public void OnClickGemTab()
	{
		ShowTab(StorageTAB.GEM);
	}

	public void UpdateEquipmentData()
	{
		if (CurrentTab == StorageTAB.EQUIP)
		{
			ShowTab(StorageTAB.EQUIP);
		}
	}

	private void ShowTab(StorageTAB tab)
	{
		CurrentTab = tab;
		items.Clear();
		if (tab == StorageTAB.MATERIAL)
		{
			items.AddRange(ItemProxy.Instance.GetMaterialsList().ConvertAll(m => (GKClientVO)m));
		}
		else if (tab == StorageTAB.GEM)
		{
			items.AddRange(ItemProxy.Instance.GetPlayerGemList().ConvertAll(g => (GKClientVO)g));
		}
		else
		{
			for (int i = 0; i < PlayerProxy.Instance.equipSlot; i++)
			{
				items.Add(new EquipVO { ID = EMPTY_ID });
			}
			items.Add(new EquipVO { ID = LOCKED_ID });
		}
		btnMaterial.isEnabled = tab != StorageTAB.MATERIAL;
		btnEquip.isEnabled = tab != StorageTAB.EQUIP;
		btnGem.isEnabled = tab != StorageTAB.GEM;
		listView.ReloadData();
	}

	IListItem ItemForRowAtIndexPath(GKListView list, int index)
	{
		StorageBoxListGridItem row = list.DequeueReusableItem(StorageBoxListGridItem.TypeName) as StorageBoxListGridItem;
		if (row == null)
		{
			row = list.CreateNewItem(rowTemplate) as StorageBoxListGridItem;
			row.item = cellTemplate;
		}
		row.removeGridItems();
		int start = index * CELLS_PER_ROW;
		row.addItemIntoGrid(items.GetRange(start, Math.Min(CELLS_PER_ROW, items.Count - start)));
		return row;
	}

	/// <summary>
	/// Sent up by a cell (StorageBoxItem.onClick).
	/// </summary>
	public void clickItem(GKClientVO vo)
	{
		if (OnClickItemHandler != null)
		{
			OnClickItemHandler(vo);
		}
	}

	/// <summary>
	/// Sent up by the locked cell.
	/// </summary>
	public void buyUnlockItem()
	{
		if (OnClickLockHandler != null)
		{
			OnClickLockHandler();
		}
	}
}
