/*
 * Holds an integer map x/y pair on a GameObject, with no behaviour.
 */
using UnityEngine;

public class MapPos : MonoBehaviour {

	public int x;
	public int y;
}
