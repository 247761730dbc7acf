using UnityEngine;

/// <summary>
/// The base of whatever stands on a city slot: a building of type type_id (a BuildingConstants
/// value; -1 is bare ground). Its renderers take a tint, as when the slot is tapped.
/// </summary>
public class BaseBuilding : MonoBehaviour {
	public int type_id;

	protected virtual void Awake ()
	{
	}

	public virtual void UpdateColor(Color color){
		foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
			r.material.color = color;
		}
	}
}
