using System.Collections.Generic;
using UnityEngine;
using GKClient;

/// <summary>
/// A list row that is a grid of item cells (GridItem): a kind of row fills uigrid with cells
/// made from the item template; cells go back to ItemProxy's spare cells when the row goes.
/// </summary>
public abstract class ListGridItem : ViewListItem
{
	public GridItem item;
	public UIGrid uigrid;

	public abstract void addItemIntoGrid(List<GKClientVO> list);

	/// <summary>
	/// Hands the cells to ItemProxy's spares for their type (kept off the row, hidden).
	/// </summary>
	public void removeGridItems()
	{
		ItemProxy.Instance.cacheGridItem(item.GetType(), uigrid.GetChildList(), null);
	}
}
