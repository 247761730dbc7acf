using UnityEngine;
using Xunit;

public class WidgetTests
{
	class Row : ViewListItem
	{
		public override string Type { get { return "row"; } }
	}

	[Fact]
	public void ListViewBuildsItsRowsUnderTheGridAndReusesThem()
	{
		Engine.Reset();
		GKListView list = new GameObject("list").AddComponent<GKListView>();
		Row template = new GameObject("row").AddComponent<Row>();
		int rows = 3, created = 0;
		list.numOfRows = l => rows;
		list.itemForRowAtIndexPath = (l, i) => {
			IListItem item = l.DequeueReusableItem("row");
			if (item == null) {
				item = l.CreateNewItem(template);
				created++;
			}
			item.Data = i;
			return item;
		};
		list.ReloadData();
		Assert.Equal(3, list.grid.transform.childCount);
		Assert.Equal(2, list.VisibleItems[2].Data);
		Assert.Equal(2 * list.cellWidth, list.VisibleItems[2].Position.x);

		rows = 2;
		list.ReloadData();
		Assert.Equal(3, created);
		Assert.Equal(2, list.VisibleItems.Count);
		Assert.False(list.grid.transform.GetChild(2).gameObject.activeSelf);
	}
}
