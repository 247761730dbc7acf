using SELSAVIO;
using UnityEngine;

/// <summary>
/// The player's city as the main scene shows it: the camera over it and its UI layer (the circle
/// menu over a building). MainGame turns it on and off with the map.
/// </summary>
[Register(typeof(CityMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class City : MonoBehaviour
{
	public Camera cityCamera;
	public CityUI cityUI;

	/// <summary>
	/// Called by name once the main scene has loaded (after the start-up requests): schedules the
	/// device notification that tells the player when the city's storehouses are full.
	/// </summary>
	private void DelayAddCollectResourceNotification ()
	{
		PushNotificationProxy.Instance.AddCollectResourceNotification ();
	}
}
