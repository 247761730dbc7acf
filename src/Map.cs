using SELSAVIO;
using UnityEngine;

/// <summary>
/// The kingdom map as the main scene shows it: the camera over it, the hex layer that draws the
/// cells and the UI layer (the circle menu over a cell). MainGame turns it on and off with the
/// city; MapMediator (looked up by name) switches it.
/// </summary>
[Register(typeof(MapMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class Map : MonoBehaviour
{
	public Camera mapCamera;
	public HexLayer hexLayer;
	public MapUI mapUI;

	/// <summary>
	/// The layer that places an alliance building, over the cells; hidden until placing starts.
	/// </summary>
	public MapDragLayer dragLayer
	{
		get { return hexLayer.GetComponentInChildren<MapDragLayer>(true); }
	}

	void Awake()
	{
		dragLayer.gameObject.SetActive(false);
	}
}
