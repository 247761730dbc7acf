using UnityEngine;

/// <summary>
/// The icon of a throne title a player holds; hidden for NONE.
/// </summary>
public class ThroneTitleIco : MonoBehaviour
{
	public UISprite ico;

	public void SetThroneTitle(ThroneTitleType type)
	{
		gameObject.SetActive(type != ThroneTitleType.NONE);
		ico.spriteName = "throne_title_" + (int)type;
	}
}
