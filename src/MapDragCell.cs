using UnityEngine;

/// <summary>
/// The circle under an alliance building being placed: MapDragLayer moves it to the centre of
/// the cell under the finger.
/// </summary>
public class MapDragCell : MonoBehaviour {
}
