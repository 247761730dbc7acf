using UnityEngine;
using SELSAVIO;

/// <summary>
/// The page area of a tab panel: the contents hang under it and only the open one is active.
/// Opening hands the data to the content's screen (GKContent.Show).
/// </summary>
public class SwapPage : GKPageViewContainer
{
	public void AddPageAt(int index, string id, GameObject content, object data = null)
	{
		base.AddPageAt(index, id, null, content, data);
		Vector3 scale = content.transform.localScale;
		content.transform.parent = transform;
		content.transform.localScale = scale;
		content.SetActive(false);
	}

	public override void RemovePageAt(int index)
	{
		pages[index].content.SetActive(false);
		base.RemovePageAt(index);
	}

	public override void OpenPageAt(int index, object data = null)
	{
		base.OpenPageAt(index, data);
		for (int i = 0; i < pages.Count; i++) {
			pages[i].content.SetActive(i == index);
		}
		GKContent content = pages[index].content.GetComponent<GKContent>();
		if (content != null) {
			content.Show(data ?? pages[index].data);
		}
	}

	/// <summary>
	/// Closes the open page, so the next OpenPageAt shows it afresh.
	/// </summary>
	public void Reset()
	{
		foreach (GKPageView page in pages) {
			page.content.SetActive(false);
		}
		CurrentIndex = -1;
	}
}
