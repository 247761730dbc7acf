using System;
using UnityEngine;

/// <summary>
/// A map coordinate written as a link; a tap hands x, y and the kingdom to OnLinkHandler.
/// </summary>
public class LinkButton : MonoBehaviour
{
	public UILabel lblLink;

	public event Action<int, int, int> OnLinkHandler;

	private int x;
	private int y;
	private int kingdomID;

	/// <summary>
	/// kingdomID 0 is the player's own kingdom.
	/// </summary>
	public void SetLinkText(int x, int y, int kingdomID = 0)
	{
		this.x = x;
		this.y = y;
		this.kingdomID = kingdomID;
		lblLink.text = "[u]X:" + x + " Y:" + y + "[/u]";
	}

	public void OnClick()
	{
		if (OnLinkHandler != null) {
			OnLinkHandler(x, y, kingdomID);
		}
	}
}
