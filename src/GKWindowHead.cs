using UnityEngine;

/// <summary>
/// The head of a window: its title and its back button.
/// </summary>
public class GKWindowHead : MonoBehaviour
{
	public UILabel lblTitle;
	public UIButton backButton;

	public string title
	{
		get { return lblTitle.text; }
		set { lblTitle.text = value; }
	}
}
