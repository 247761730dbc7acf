using UnityEngine;

/// <summary>
/// The finger on the map, read each frame by HexLayer.Update: a press that moves drags the map
/// (OnMoveBegin, Move from the last point to this one, OnMoveEnd on release, which lets the map
/// glide on); a press released where it began is a tap on a cell (Hit). Nothing is read while
/// disabled.
/// </summary>
public class MapViewGesture
{
	/// <summary>
	/// Screen pixels a press may wander and still be a tap.
	/// </summary>
	public const float TAP_RANGE = 10f;

	private HexLayer hexLayer;
	private Vector2 downPos;
	private Vector2 lastPos;
	private bool isPressed;
	private bool isMoving;

	public bool IsEnabled { get; set; }

	public MapViewGesture (HexLayer hexLayer)
	{
		this.hexLayer = hexLayer;
		this.IsEnabled = true;
	}

	public void Update ()
	{
		if (!IsEnabled) {
			return;
		}
		Vector2 pos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		if (Input.GetMouseButtonDown (0)) {
			isPressed = true;
			isMoving = false;
			downPos = lastPos = pos;
		} else if (isPressed && Input.GetMouseButton (0)) {
			if (!isMoving && (pos - downPos).magnitude > TAP_RANGE) {
				isMoving = true;
				hexLayer.OnMoveBegin ();
			}
			if (isMoving && pos != lastPos) {
				hexLayer.Move (pos, lastPos);
			}
			lastPos = pos;
		} else if (isPressed) {
			isPressed = false;
			if (isMoving) {
				hexLayer.OnMoveEnd ();
			} else {
				hexLayer.Hit (pos);
			}
		}
	}
}
