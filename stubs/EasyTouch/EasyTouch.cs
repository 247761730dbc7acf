// Stands in for the EasyTouch plug-in: turns the first mouse button / finger into tap and drag
// gestures, raised as its static events.
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
    public delegate void SimpleTapHandler(Gesture gesture);
    public delegate void DragStartHandler(Gesture gesture);
    public delegate void DragHandler(Gesture gesture);
    public delegate void DragEndHandler(Gesture gesture);

    public static event SimpleTapHandler On_SimpleTap;
    public static event DragStartHandler On_DragStart;
    public static event DragHandler On_Drag;
    public static event DragEndHandler On_DragEnd;

    // Pixels a finger moves before a touch counts as a drag.
    const float DragThreshold = 5f;

    bool mDown, mDragging;
    Vector2 mStart;

    void Update()
    {
        Vector3 mouse = Input.mousePosition;
        Gesture gesture = new Gesture { position = new Vector2(mouse.x, mouse.y) };
        if (Input.GetMouseButtonDown(0))
        {
            mDown = true;
            mDragging = false;
            mStart = gesture.position;
        }
        else if (mDown && Input.GetMouseButton(0))
        {
            float dx = gesture.position.x - mStart.x, dy = gesture.position.y - mStart.y;
            if (!mDragging && dx * dx + dy * dy > DragThreshold * DragThreshold)
            {
                mDragging = true;
                if (On_DragStart != null) On_DragStart(gesture);
            }
            if (mDragging && On_Drag != null) On_Drag(gesture);
        }
        if (mDown && Input.GetMouseButtonUp(0))
        {
            mDown = false;
            if (mDragging) { if (On_DragEnd != null) On_DragEnd(gesture); }
            else if (On_SimpleTap != null) On_SimpleTap(gesture);
        }
    }
}
