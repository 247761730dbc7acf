using UnityEngine;

/// <summary>
/// The base of whatever stands on a city slot: a building of type type_id (a BuildingConstants
/// value; -1 is bare ground). Its renderers take a tint, as when the slot is tapped. NGUI's camera
/// over the city sends a finger's tap on it as OnClick: its slot plays the tap, which tells the city.
/// </summary>
public class BaseBuilding : MonoBehaviour {
	public int type_id;

	protected virtual void Awake ()
	{
	}

	void OnClick ()
	{
		Slot slot = GetComponentInParent<Slot> ();
		if (slot != null) {
			slot.AddHitEffect (gameObject);
		}
	}

	public virtual void UpdateColor(Color color){
		foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
			r.material.color = color;
		}
	}
}
