// Stands in for EasyTouch's Gesture: what a tap or drag event says about the touch.
using UnityEngine;

public class Gesture
{
    // Screen position of the touch, in pixels.
    public Vector2 position;
}
