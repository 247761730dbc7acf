using UnityEngine;

/// <summary>
/// The city's UI layer: the circle menu shown over a building.
/// </summary>
public class CityUI : MonoBehaviour
{
	public MenuList circleMenu;
}
