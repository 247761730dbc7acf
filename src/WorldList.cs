using UnityEngine;

/// <summary>
/// The list of kingdoms, shown in place of the map while the player looks at the world.
/// </summary>
public class WorldList : MonoBehaviour
{
}
