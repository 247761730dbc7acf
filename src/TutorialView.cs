using UnityEngine;

/// <summary>
/// The tutorial's guides over the screen (the pointing hand, arrows, masks), each a child of this
/// object; made on first use and kept across scenes.
/// </summary>
public class TutorialView : MonoBehaviour
{
	private static TutorialView _instance;

	public static TutorialView Instance {
		get {
			if (_instance == null) {
				GameObject go = new GameObject ("TutorialView");
				DontDestroyOnLoad (go);
				_instance = go.AddComponent<TutorialView> ();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Removes every guide shown.
	/// </summary>
	public void Clear ()
	{
		for (int i = transform.childCount - 1; i >= 0; i--) {
			Destroy (transform.GetChild (i).gameObject);
		}
	}
}
