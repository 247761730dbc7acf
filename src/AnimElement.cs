using UnityEngine;

/// <summary>
/// A map building's animation in three sizes; the map shows the one that fits the building.
/// </summary>
public class AnimElement : MonoBehaviour
{
	public GameObject big;
	public GameObject middle;
	public GameObject normal;
}
