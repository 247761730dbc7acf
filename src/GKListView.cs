using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scrolling list that asks its owner for its rows: numOfRows gives the count and
/// itemForRowAtIndexPath the row at an index, which the owner takes from DequeueReusableItem
/// or, when none of its type is free, from CreateNewItem(template). Rows hang under grid,
/// which lays them out in index order.
/// </summary>
public class GKListView : MonoBehaviour
{
	public UIScrollView dragPanel;
	public UIGrid grid;

	public float cellWidth {
		get { return grid.cellWidth; }
	}

	public float cellHeight {
		get { return grid.cellHeight; }
	}

	public Func<GKListView, int, IListItem> itemForRowAtIndexPath;
	public Func<GKListView, int> numOfRows;

	private List<IListItem> visibleItems = new List<IListItem>();
	private Dictionary<string, Queue<IListItem>> reusableItems = new Dictionary<string, Queue<IListItem>>();

	/// <summary>
	/// The rows of the last ReloadData, in index order.
	/// </summary>
	public List<IListItem> VisibleItems {
		get { return visibleItems; }
	}

	/// <summary>
	/// Hides every row into the reuse queues of their types, then builds the rows anew.
	/// </summary>
	public void ReloadData()
	{
		foreach (IListItem item in visibleItems) {
			item.Visible = false;
			if (!reusableItems.ContainsKey(item.Type)) {
				reusableItems[item.Type] = new Queue<IListItem>();
			}
			reusableItems[item.Type].Enqueue(item);
		}
		visibleItems.Clear();

		int rows = numOfRows(this);
		for (int i = 0; i < rows; i++) {
			IListItem item = itemForRowAtIndexPath(this, i);
			item.ListView = this;
			item.ItemIndex = i;
			item.Visible = true;
			((Component)item).transform.SetSiblingIndex(i);
			visibleItems.Add(item);
		}
		grid.Reposition();
	}

	/// <summary>
	/// A hidden row of that type to fill again, or null.
	/// </summary>
	public IListItem DequeueReusableItem(string type)
	{
		Queue<IListItem> queue;
		if (reusableItems.TryGetValue(type, out queue) && queue.Count > 0) {
			return queue.Dequeue();
		}
		return null;
	}

	/// <summary>
	/// A copy of template under the grid.
	/// </summary>
	public IListItem CreateNewItem(MonoBehaviour template)
	{
		MonoBehaviour copy = Instantiate(template);
		Vector3 scale = template.transform.localScale;
		copy.transform.parent = grid.transform;
		copy.transform.localScale = scale;
		ViewListItem viewItem = copy as ViewListItem;
		if (viewItem != null) {
			viewItem.initUI();
		}
		return (IListItem)copy;
	}

	/// <summary>
	/// Scrolls back to the first row.
	/// </summary>
	public void ResetPosition()
	{
		dragPanel.ResetPosition();
	}
}
