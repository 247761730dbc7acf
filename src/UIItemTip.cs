using UnityEngine;

/// <summary>
/// The one tooltip of the game: a name and a description shown at a screen point until it is
/// tapped.
/// </summary>
public class UIItemTip : MonoBehaviour
{
	private static UIItemTip instance;

	public UILabel lblName;
	public UILabel lblDesc;

	/// <summary>
	/// Shows the tip at screenPos (pixels). With beside it stands half of iconWidth to the
	/// right of that point, next to the icon rather than over it.
	/// </summary>
	public static void Show(string name, string desc, int iconWidth, Vector3 screenPos, bool beside = false)
	{
		if (instance == null) {
			GameObject go = new GameObject("UIItemTip");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<UIItemTip>();
		}
		instance.lblName.text = name;
		instance.lblDesc.text = desc;
		if (beside) {
			screenPos.x += iconWidth / 2f;
		}
		Camera cam = UICamera.mainCamera;
		Vector3 pos = cam != null ? cam.ScreenToWorldPoint(screenPos) : screenPos;
		pos.z = 0f;
		instance.transform.position = pos;
		instance.gameObject.SetActive(true);
	}

	public static void Hide()
	{
		if (instance != null) {
			instance.gameObject.SetActive(false);
		}
	}

	public void OnClick()
	{
		Hide();
	}
}
