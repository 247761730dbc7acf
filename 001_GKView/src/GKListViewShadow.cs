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

	public void Awake()
	{
		scrollView.onDragFinished += UpdateShadow;
	}

	public void UpdateShadow()
	{
		UIPanel panel = scrollView.panel;
		Vector4 clip = panel.baseClipRegion;
		float centerY = clip.y + panel.clipOffset.y;
		float top = centerY + clip.w / 2f;
		float bottom = centerY - clip.w / 2f;
		topShadow.SetActive(GetTopItemY() > top);
		bottomShadow.SetActive(GetBottomItemY() - GetBottomItemHeight() < bottom);
	}
}
