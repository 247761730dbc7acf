using UnityEngine;

/// <summary>
/// The dragon's spot in the city: the slot the dragon's building stands on.
/// </summary>
public class DragonPoint : MonoBehaviour
{
	public GameObject dragonSlot;
}
