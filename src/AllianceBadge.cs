using UnityEngine;
using GKClient;

/// <summary>
/// An alliance's badge: the sprite its icon code names.
/// </summary>
public class AllianceBadge : MonoBehaviour
{
	public UISprite ico;

	public void SetBadge(AllianceBadgeVO vo)
	{
		ico.spriteName = "badge_" + vo.icon;
	}
}
