using System;
using UnityEngine;

/// <summary>
/// The shadows at the edges of a scroll view that show more content lies beyond: the top one
/// while the first item is above the clip area, the bottom one while the last item's foot is
/// below it. The owner tells where its items are.
/// </summary>
public class GKListViewShadow : MonoBehaviour
{
	public UIScrollView scrollView;
	public GameObject topShadow;
	public GameObject bottomShadow;

	public Func<float> GetTopItemY;
	public Func<float> GetBottomItemY;
	public Func<float> GetBottomItemHeight;

	/// <summary>
	/// Follows the scrolling once the owner has said where its items are.
	/// </summary>
	public void LateUpdate()
	{
		if (GetTopItemY != null) {
			UpdateShadow();
		}
	}

	public void UpdateShadow()
	{
		Vector4 clip = scrollView.panel.baseClipRegion;
		float top = clip.y + clip.w / 2f;
		float bottom = clip.y - clip.w / 2f;
		topShadow.SetActive(GetTopItemY() > top);
		bottomShadow.SetActive(GetBottomItemY() - GetBottomItemHeight() < bottom);
	}
}
