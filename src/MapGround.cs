using UnityEngine;

/// <summary>
/// The ground quad under the map. Init lays it flat at cell (0, 0), so HexLayer's drag plane
/// (taken from the ground) is the map's plane; HexLayer then scales it and keeps it under the
/// centre cell.
/// </summary>
public class MapGround : MonoBehaviour {

	public void Init (MapLayout layout) {
		transform.localRotation = Quaternion.identity;
		transform.localPosition = layout.MapCoordToPixel (0, 0);
	}
}
