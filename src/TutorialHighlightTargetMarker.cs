using UnityEngine;

/// <summary>
/// Marks an object that the tutorial can point at; ID is the name the tutorial's steps use for
/// it (for example "BuildListItem_farm").
/// </summary>
public class TutorialHighlightTargetMarker : MonoBehaviour
{
	public string ID;
}
