using UnityEngine;

/// <summary>
/// The chat line at the bottom of the HUD; a tap on it opens the chat.
/// </summary>
public class BottomChatView : MonoBehaviour
{
	public void Display(bool show)
	{
		gameObject.SetActive(show);
	}
}
