using UnityEngine;

/// <summary>
/// What floats over the HUD now and then: the mini map over the map, the quick way to get a
/// resource, the watch tower's glow and the player's level-up.
/// </summary>
public class ChromeFloating : MonoBehaviour
{
	public MiniMapView miniMapView;
	public ResQuickGet resQuickGet;
	public WatchTower watchTower;
	public PlayerLevelup playerLevelup;
}
