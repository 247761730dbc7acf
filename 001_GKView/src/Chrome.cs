using SELSAVIO;
using UnityEngine;

/// <summary>
/// The HUD over the city and the map; ChromeMediator runs it.
/// </summary>
[Register(typeof(ChromeMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class Chrome : MonoBehaviour
{
}
