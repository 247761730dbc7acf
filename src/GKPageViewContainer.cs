using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An ordered list of pages with one open page. The tab strip (TabNavigation), the page area
/// (SwapPage) and the panel that joins them (TabPanel) each extend it.
/// </summary>
public class GKPageViewContainer : MonoBehaviour
{
	protected List<GKPageView> pages = new List<GKPageView>();

	/// <summary>
	/// The index of the open page, -1 while none is.
	/// </summary>
	public int CurrentIndex { get; protected set; } = -1;

	public int NumPages {
		get { return pages.Count; }
	}

	public virtual void AddPageAt(int index, string id, string title, GameObject content, object data = null)
	{
		pages.Insert(index, new GKPageView { id = id, title = title, content = content, data = data });
		if (CurrentIndex >= index) {
			CurrentIndex++;
		}
	}

	public void AddPage(string id, string title, GameObject content)
	{
		AddPageAt(NumPages, id, title, content);
	}

	public void AddPageWithData(string id, string title, GameObject content, object data)
	{
		AddPageAt(NumPages, id, title, content, data);
	}

	public virtual void RemovePageAt(int index)
	{
		pages.RemoveAt(index);
		if (CurrentIndex == index) {
			CurrentIndex = -1;
		} else if (CurrentIndex > index) {
			CurrentIndex--;
		}
	}

	public virtual void OpenPageAt(int index, object data = null)
	{
		CurrentIndex = index;
	}

	/// <summary>
	/// The page with that key, or null.
	/// </summary>
	public GKPageView GetPageByID(string id)
	{
		return pages.Find(p => p.id == id);
	}
}
