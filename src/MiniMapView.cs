using UnityEngine;

/// <summary>
/// The mini map over the map: the fog towers the player holds, of the most the player may hold,
/// as last told whenever it shows.
/// </summary>
public class MiniMapView : MonoBehaviour
{
	public UILabel lblTower;

	void OnEnable()
	{
		setData();
	}

	public void setData()
	{
		lblTower.text = MapFogProxy.Instance.viewpoints.Count + "/" + MapFogProxy.Instance.MaxTowerCount();
	}
}
