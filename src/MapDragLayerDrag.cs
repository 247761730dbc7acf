using UnityEngine;

/// <summary>
/// The drag of the building being placed: inside the screen the preview follows the finger;
/// near an edge, Update scrolls the map until the drag ends.
/// </summary>
public partial class MapDragLayer
{
    private void OnDrag(Gesture gesture)
    {
        curPos = gesture.position;
        isEdgeMode = !isInScreen(curPos);
        if (!isEdgeMode)
        {
            SetCellPosition(mapCamera.ScreenToWorldPoint(new Vector3(curPos.x, curPos.y, 0)));
        }
    }
}
