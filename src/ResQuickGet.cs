using System.Collections.Generic;
using UnityEngine;
using GKClient;

/// <summary>
/// The quick way to get a resource: how much of it the player has, and the items that give it,
/// each with how many the player holds; a tap on an item uses one, or buys and uses it.
/// </summary>
public class ResQuickGet : MonoBehaviour
{
	public UILabel lblOwn;
	public UIGrid grid;

	private ItemTypeConstants itemType = ItemTypeConstants.FOOD;

	public void show()
	{
		show(itemType);
	}

	public void show(ItemTypeConstants type)
	{
		itemType = type;
		gameObject.SetActive(true);
		updateOwn();
		foreach (Transform row in grid.GetChildList())
		{
			row.parent = null;
			Destroy(row.gameObject);
		}
		List<ItemVO> items = ItemProxy.Instance.GetItemListByType(type);
		if (items != null)
		{
			foreach (ItemVO item in items)
			{
				GameObject row = new GameObject("item_" + item.id);
				row.transform.SetParent(grid.transform, false);
				row.AddComponent<UILabel>().text = RowText(item.id);
				int id = item.id;
				UIEventListener.Get(row).onClick = go => UseItem(id);
			}
		}
		grid.Reposition();
	}

	public void updateOwn()
	{
		switch (itemType)
		{
		case ItemTypeConstants.FOOD:
			lblOwn.text = PlayerProxy.Instance.GetFood();
			break;
		case ItemTypeConstants.WOOD:
			lblOwn.text = PlayerProxy.Instance.GetWood();
			break;
		case ItemTypeConstants.STONE:
			lblOwn.text = PlayerProxy.Instance.GetStone();
			break;
		case ItemTypeConstants.ORE:
			lblOwn.text = PlayerProxy.Instance.GetOre();
			break;
		}
	}

	public void setChangedItem(ItemVO item)
	{
		Transform row = grid.transform.Find("item_" + item.id);
		if (row != null)
		{
			row.GetComponent<UILabel>().text = RowText(item.id);
		}
	}

	public void closeImmediately()
	{
		gameObject.SetActive(false);
	}

	private string RowText(int id)
	{
		return ItemProxy.Instance.getItemName(id) + " x" + ItemProxy.Instance.getPlayerItemCount(id);
	}

	private void UseItem(int id)
	{
		if (ItemProxy.Instance.getPlayerItemCount(id) > 0)
		{
			ItemProxy.Instance.useItem(id, 1, null);
		}
		else
		{
			ItemProxy.Instance.getAndUseItem(id, 1, null);
		}
	}
}
