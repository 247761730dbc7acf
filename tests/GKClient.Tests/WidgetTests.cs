/*
 * Tests the list view, the tab panel and the string, time and index helpers on their own. Each
 * test calls Engine.Reset first so objects from an earlier test do not carry over. The list test
 * drives GKListView only through its two delegates. The tab test switches pages through OnClick
 * notifications.
 */
using SELSAVIO;
using UnityEngine;
using Xunit;

public class WidgetTests
{
	/// <summary>
	/// Its Type "row" is the same key the item delegate passes to DequeueReusableItem.
	/// </summary>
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
		// The numOfRows lambda captures rows, so changing it changes the count on the next
		// ReloadData. created counts only the items built when nothing could be dequeued.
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
		// Row 2 sits at 2 × cellWidth, so rows are placed one cellWidth apart along x.
		Assert.Equal(2 * list.cellWidth, list.VisibleItems[2].Position.x);

		rows = 2;
		list.ReloadData();
		// Still 3: the second reload built nothing new. The surplus third item stays under the
		// grid but is deactivated.
		Assert.Equal(3, created);
		Assert.Equal(2, list.VisibleItems.Count);
		Assert.False(list.grid.transform.GetChild(2).gameObject.activeSelf);
	}

	[Fact]
	public void TabPanelOpensThePageOfTheTappedTab()
	{
		Engine.Reset();
		TabPanel panel = new GameObject("panel").AddComponent<TabPanel>();
		GameObject a = new GameObject("a"), b = new GameObject("b");
		panel.AddPage("1", "A", a);
		panel.AddPageWithData("2", "B", b, 7);
		// The first page added opens at once, and later pages stay hidden.
		Assert.True(a.activeSelf);
		Assert.False(b.activeSelf);

		TabButton tab = panel.tab.GetTabById("2");
		UICamera.Notify(tab.gameObject, "OnClick", null);
		Assert.True(b.activeSelf);
		Assert.False(a.activeSelf);
		Assert.True(tab.toggle.value);
		Assert.Equal("B", panel.GetPageByID("2").title);

		// A page before the open one removed: the tab now where the open one was opens its page,
		// and the removed id added again takes its title on its new tab.
		GameObject c = new GameObject("c");
		panel.AddPage("3", "C", c);
		panel.RemovePageAt(0);
		UICamera.Notify(panel.tab.GetTabById("3").gameObject, "OnClick", null);
		Assert.True(c.activeSelf);
		Engine.RunFrames(1);
		panel.AddPage("1", "A", a);
		panel.setTitle("1", "D");
		Assert.True(panel.tab.GetTabById("1") != null);
		Assert.Equal("D", panel.tab.GetTabById("1").lblTitle.text);
	}

	[Fact]
	public void UtilsAndFormatterRules()
	{
		// Braces become brackets, so the result parses as JSON. The next line shows that outer
		// brackets are added when missing.
		Assert.Equal("[[2,25],[3,50]]", Utils.ParseCSVArray("[{2,25},{3,50}]"));
		Assert.Equal(new[] { 4, 5 }, JsonUtil.ToObject<int[][]>(Utils.ParseCSVArray("{1,2},{4,5}"))[1]);
		// 3725 s = 1 h 2 min 5 s. 90061 = 86400 + 3661, so it shows one day. With false, the day
		// folds into hours: 24 + 1 = 25.
		Assert.Equal("01:02:05", Formatter.FormatTime(3725));
		Assert.Equal("1d 01:01:01", Formatter.FormatTime(90061));
		Assert.Equal("25:01:01", Formatter.FormatTime(90061, false));
		// Wraps into 0..799: -1 → 799, 805 → 5.
		Assert.Equal(799, Utils.NormalizeIndex(-1, 800));
		Assert.Equal(5, Utils.NormalizeIndex(805, 800));
		string msg = "hi&lang=fr&svr=3";
		// Returns the value up to the next '&' and removes tag and value from msg through ref.
		Assert.Equal("fr", Utils.GetTagFromContent("&lang=", ref msg));
		Assert.Equal("hi&svr=3", msg);
		Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", Utils.Md5Sum(""));
	}
}
