using UnityEngine;

/// <summary>
/// The watch tower's glow on the HUD while the city is in a state to watch (attacked, burning,
/// protected...), each state with its own sprite.
/// </summary>
public class WatchTower : MonoBehaviour
{
	public UISprite glow;

	public void Play(CityStatesConstants state)
	{
		glow.spriteName = "watchtower_" + state.ToString().ToLower();
		glow.gameObject.SetActive(true);
	}

	public void Stop()
	{
		glow.gameObject.SetActive(false);
	}
}
