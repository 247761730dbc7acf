using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the map's objects that went out of view (cells, castles, monsters...), hidden, until the
/// map is dropped: a restart clears them.
/// </summary>
public class MapCache
{
	private static MapCache instance;

	public static MapCache Instance
	{
		get{ return instance ?? (instance = new MapCache ()); }
	}

	private readonly List<Transform> kept = new List<Transform> ();

	public void DeSpawn (Transform obj)
	{
		obj.gameObject.SetActive (false);
		if (!kept.Contains (obj)) {
			kept.Add (obj);
		}
	}

	public void Clear ()
	{
		foreach (Transform obj in kept) {
			if (obj != null) {
				Object.Destroy (obj.gameObject);
			}
		}
		kept.Clear ();
	}
}
