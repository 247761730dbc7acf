using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;
using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// The window that gets and uses items: it lists every item of its data (itemData.ids) that can
/// be got or used, each with how many the player has, its description and its price, and shows
/// the selected one (the first at start; a tap on a row selects it). Use uses it when the player
/// owns one, else Buy &amp; Use buys it for its store price in gold (goldNumber) and uses it.
/// After a use the data's onChecked runs, and the window closes when the data's check
/// (onItemResponse) says so, or at once when it has none. Subclasses say what using it does.
/// </summary>
[ContentID("getanduse_item_content")]
[RegisterAttribute(typeof(GetAndUseItemWindowMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class GetAndUseItemWindow : GKContent
{
	public UITexture ico;
	public UILabel lblName;
	public UILabel lblDesc;
	public UILabel lblCount;
	public UIButton btnUse;
	public UIButton btnGetUse;
	public UILabel goldNumber;

	public GKListView listView;
	public GetAndUseItem itemTemplate;

	protected GetAndUseItemData itemData;
	protected List<ItemVO> itemList = new List<ItemVO>();
	protected int selectedId;

	public virtual void initData(GetAndUseItemData itemData)
	{
		this.itemData = itemData;
		itemList.Clear();
		foreach (int id in itemData.ids)
		{
			if (ItemProxy.Instance.isShowGetOrUseItem(id))
			{
				itemList.Add(getItemVO(id));
			}
		}
		listView.itemForRowAtIndexPath = ItemForRowAtIndexPath;
		listView.numOfRows = list => itemList.Count;
		listView.ReloadData();
		if (itemList.Count > 0)
		{
			clickItem(itemList[0].id.ToString());
		}
	}

	IListItem ItemForRowAtIndexPath(GKListView listView, int index)
	{
		GetAndUseItem item = listView.DequeueReusableItem(GetAndUseItem.TypeName) as GetAndUseItem;
		if (item == null)
		{
			item = listView.CreateNewItem(itemTemplate) as GetAndUseItem;
		}
		item.initData(getItemVO(itemList[index].id), true);
		return item;
	}

	/// <summary>
	/// The player's item, so the count is what the player has; else the catalogue's.
	/// </summary>
	private ItemVO getItemVO(int itemId)
	{
		ItemVO itemVO = ItemProxy.Instance.getPlayerItemVO(itemId);
		return itemVO != null ? itemVO : ItemProxy.Instance.getGdsItemVO(itemId);
	}

	/// <summary>
	/// Sent up by a row (GetAndUseItem.OnClick) with its item id.
	/// </summary>
	public void clickItem(string id)
	{
		selectedId = int.Parse(id);
		foreach (IListItem row in listView.VisibleItems)
		{
			GetAndUseItem item = (GetAndUseItem)row;
			item.setSelect(item.ID == selectedId);
		}
		ItemVO itemVO = getItemVO(selectedId);
		ItemProxy.Instance.loadItemIconTexture2D(itemVO.getIcoPath(), receive => {
			ico.mainTexture = receive;
		}, gameObject);
		lblName.text = itemVO.name;
		lblDesc.text = itemVO.desc;
		lblCount.text = ExtraMethods.FormatWithComma(itemVO.count);
		// A plain number, since buying reads it back as the price.
		goldNumber.text = StoreProxy.Instance.getStorePrice(selectedId).ToString();
		btnUse.gameObject.SetActive(itemVO.count > 0);
		btnGetUse.gameObject.SetActive(itemVO.count <= 0);
	}

	/// <summary>
	/// The rows and the selection show the player's new counts.
	/// </summary>
	public void ChangePlayerItem(int id)
	{
		if (itemList.Find(f => f.id == id) == null)
		{
			return;
		}
		listView.ReloadData();
		clickItem(selectedId.ToString());
	}

	public virtual void onClickUse()
	{
		ItemProxy.Instance.useItem(selectedId, 1, itemData.obj, true, OnUsed);
	}

	public virtual void onClickGetUse()
	{
		ItemProxy.Instance.getAndUseItem(selectedId, 1, itemData.obj, true, OnUsed);
	}

	private void OnUsed()
	{
		if (itemData.onChecked != null)
		{
			itemData.onChecked();
		}
		if (itemData.onItemResponse == null || itemData.onItemResponse())
		{
			QuickWindow.instance.Hide();
		}
	}
}
