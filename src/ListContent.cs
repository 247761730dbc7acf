using UnityEngine;

/// <summary>
/// The screen part that a list row belongs to (IListItem.listContent). No caller reads more
/// than the reference.
/// </summary>
public class ListContent : MonoBehaviour
{
}
