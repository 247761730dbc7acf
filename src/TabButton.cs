using UnityEngine;

/// <summary>
/// One tab of a TabNavigation strip: a title, a toggle, the background shown while unselected
/// (checkSprite) and the one shown while selected (selectSprite). Overlapping tabs share
/// OVERLAY units with each neighbour.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class TabButton : MonoBehaviour
{
	public const int OVERLAY = 68;

	public UILabel lblTitle;
	public UIToggle toggle;
	public UISprite checkSprite;
	public UISprite selectSprite;

	public bool isOverlay;
	public bool isHorizontal;

	/// <summary>
	/// The width of both backgrounds; the collider follows it.
	/// </summary>
	public int Width {
		get { return checkSprite.width; }
		set {
			checkSprite.width = value;
			selectSprite.width = value;
			FitCollider();
		}
	}

	public int Height {
		get { return checkSprite.height; }
		set {
			checkSprite.height = value;
			selectSprite.height = value;
			FitCollider();
		}
	}

	/// <summary>
	/// How far the next tab starts along the strip.
	/// </summary>
	public int OverlayWidth()
	{
		return Width - OVERLAY;
	}

	public int OverlayHeight()
	{
		return Height - OVERLAY;
	}

	/// <summary>
	/// Depth while unselected: the background at depth, the title over it.
	/// </summary>
	public void setDepth1(int depth)
	{
		checkSprite.depth = depth;
		lblTitle.depth = depth + 1;
	}

	/// <summary>
	/// Depth while selected.
	/// </summary>
	public void setDepth2(int depth)
	{
		selectSprite.depth = depth;
		lblTitle.depth = depth + 1;
	}

	private void FitCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		box.size = new Vector3(checkSprite.width, checkSprite.height, 0f);
		box.center = new Vector3(checkSprite.width / 2f, -checkSprite.height / 2f, 0f);
	}
}
