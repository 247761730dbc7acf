using UnityEngine;

/// <summary>
/// The map's UI layer: the circle menu shown over a map cell.
/// </summary>
public class MapUI : MonoBehaviour
{
	public MenuList circleMenu;
}
