using UnityEngine;

/// <summary>
/// The HUD's bottom: the chat line, the bookmarks over the map and the arrows to the map's edge.
/// </summary>
public class ChromeBottom : MonoBehaviour
{
	public BottomChatView bottemChatView;
	public GameObject bookMark;
	public GameObject arrowGroup;

	public void SetBookMark(bool show)
	{
		bookMark.SetActive(show);
	}
}
