using UnityEngine;

/// <summary>
/// One page of a GKPageViewContainer: its key, tab title, content and the data it opens with.
/// </summary>
public class GKPageView
{
	public string id;
	public string title;
	public GameObject content;
	public object data;
}
