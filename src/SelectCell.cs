using UnityEngine;

/// <summary>
/// The marker over the selected cell (its MapSelectAnim pulses while shown). Nothing is selected
/// when the map starts; Show(null) takes the marker away.
/// </summary>
public class SelectCell : MonoBehaviour {

	public void Init (MapLayout layout) {
		gameObject.SetActive (false);
	}

	public void Show (Transform tile) {
		if (tile == null) {
			gameObject.SetActive (false);
			return;
		}
		transform.position = tile.position;
		gameObject.SetActive (true);
	}
}
