/*
 * Shows a detail popup for a map resource cell: a localized description naming the monster for the
 * cell's resource level, and a horizontal list of the item rewards from the matching
 * resource-level table row. SetData fills the label, binds the list view's row callbacks to
 * GetItems and GetTotal, and rebuilds the item list. When five or fewer icons remain, it then
 * resizes and centres the clip panel and its collider before reloading. The first call caches the
 * panel's original clip region and list position so that later calls can restore them.
 */
using UnityEngine;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;
using SELSAVIO.I18N;

[SELSAVIO.MVC.Register(typeof (FTEMonsterResAlertMediator))]
[RequireComponent(typeof(__RegisterMediator))]
[ContentID("fte_monster_res_alert")]
public class FTEMonsterResAlert : GKContent 
{
	public UILabel lblDesc = null;
	public GKListView listView = null;
	public AttackMonsterItem itemTemplate;
	private List<AttackMonsterItemVo> items = new List<AttackMonsterItemVo>();
	private Vector4 clipRegion = Vector4.zero;
	private Vector4 clipPosition = Vector4.zero;

	public void SetData(GKClient.MapCellVO mapCell)
	{
		Dictionary<string, object> param = new Dictionary<string, object> ();
		param ["monstername"] = MonsterProxy.Instance.GetMonsterNameByResourceLevel (mapCell.obj_type, (int)mapCell.kind, mapCell.level);
		lblDesc.text = I18n.T ("mapres.event.monster.detail", param);

		listView.itemForRowAtIndexPath = GetItems;
		listView.numOfRows = GetTotal;

		// The table row ID is the cell's obj_type offset by 3, and a row must also match the
		// cell's resource kind and level; Find yields null when none does.
		int objTypeId = mapCell.obj_type - 3;
		ResourcesLevelGDS resLevelGDSValue = GDSManager.Instance.resourceLevelGDS.Find (
			r => r.ID == objTypeId
			&& r.RESOURCE_TYPE == (int)mapCell.kind
			&& r.LEVEL == mapCell.level);
		items.Clear();
		foreach(var itemId in resLevelGDSValue.itemIds)
		{
			var itemGDS = ItemProxy.Instance.getGdsItemVO(itemId);
			var itemVo = new AttackMonsterItemVo();
			itemVo.item = itemGDS;
			itemVo.ico = itemGDS.IconName;
			itemVo.count = 1;
			itemVo.type = RewardTypeConstants.ITEM;
			items.Add(itemVo);
		}

		// A zero vector means nothing is cached yet, so only the first call stores the untouched
		// clip region and position; a later call with more icons can then restore the full width
		// after an earlier call narrowed it.
		if(clipRegion == Vector4.zero)
		{
			clipRegion = listView.dragPanel.panel.baseClipRegion;
			clipPosition = listView.transform.localPosition;
		}

		var totalIcon = items.Count;
		if(totalIcon <= 5)
		{
			var clipRegionCache = listView.dragPanel.panel.baseClipRegion;
			var listWidth = totalIcon * listView.cellWidth;
			// Example: cellWidth 100 and 3 icons give listWidth 300; with an original clip width
			// of 500 the else branch narrows to 300, and at 500 or more the originals are
			// restored. More than five icons leave the panel as it is.
			if(listWidth >= clipRegion.z)
			{
				listView.transform.localPosition = clipPosition;
				listView.dragPanel.panel.baseClipRegion = clipRegion;	
				var boxCollider = listView.GetComponent<BoxCollider>();
				boxCollider.center = new Vector3(clipRegion.z * 0.5f, clipRegion.y, 0);
				boxCollider.size = new Vector3(clipRegion.z, clipRegion.w, 1);
			}
			else
			{
				var w = listWidth * 0.5f;
				var pos = listView.transform.localPosition;
				// The centring shift uses the current region width, so with a current width of 500
				// and listWidth 300 the list moves right by 100.
				pos.x = pos.x + (clipRegionCache.z - listWidth) * 0.5f;
				listView.transform.localPosition = pos;
				// The clip centre x is half the width, so the region spans from 0 to listWidth
				// locally; the collider gets the same centre and size so drag input matches the
				// visible area.
				listView.dragPanel.panel.baseClipRegion = new Vector4(w, clipRegionCache.y, listWidth, clipRegionCache.w);
				var boxCollider = listView.GetComponent<BoxCollider>();
				boxCollider.center = new Vector3(w, clipRegionCache.y, 0);
				boxCollider.size = new Vector3(listWidth, clipRegionCache.w, 1);
			}
		}

		listView.ReloadData();
	}

	/// <summary>
	/// Reuses a pooled AttackMonsterItem when the list view has one, otherwise creates one from
	/// itemTemplate, then fills it from items at this index.
	/// </summary>
	private IListItem GetItems (GKListView listView, int index)
	{
		AttackMonsterItem item = listView.DequeueReusableItem (AttackMonsterItem.TypeName) as AttackMonsterItem;
		if (item == null) {
			item = listView.CreateNewItem (itemTemplate) as AttackMonsterItem;
		}
		item.initData (items[index], true, false);
		return item;
	}

	private int GetTotal (GKListView listView)
	{
		return items.Count;
	}
}
