using System;
using System.Collections.Generic;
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
	// The dragon's spot in the city (with its DragonPoint) and the smoke over damaged walls.
	public GameObject dragonPoint;
	public GameObject wallsSmokeEffect;

	/// <summary>
	/// A tapped slot (its id) tells the city through SendMessageUpwards; the mediator answers.
	/// </summary>
	public event Action<int> OnClickSlot;

	/// <summary>
	/// The city's building slots.
	/// </summary>
	public List<Slot> Slots
	{
		get { return new List<Slot> (GetComponentsInChildren<Slot> (true)); }
	}

	private void ClickSlot (int id)
	{
		if (OnClickSlot != null) {
			OnClickSlot (id);
		}
	}

	private void ClickSlotCenter (int id)
	{
		ClickSlot (id);
	}

	/// <summary>
	/// Called by name once the main scene has loaded (after the start-up requests): schedules the
	/// device notification that tells the player when the city's storehouses are full.
	/// </summary>
	private void DelayAddCollectResourceNotification ()
	{
		PushNotificationProxy.Instance.AddCollectResourceNotification ();
	}
}
