using UnityEngine;

/// <summary>
/// One march on the map: the marcher goes from the start cell through the corner cell to the end
/// cell at speed ground units a second. currentPos is where it is now, lastPos where it was the
/// frame before (HexLayer follows it with the camera).
/// </summary>
public class MarchLine : MonoBehaviour {

	public float speed = 100f;

	public GKClient.MarchLineVO vo;

	private Vector3 _currentPos;
	private Vector3 _lastPos;
	private Vector3[] points;
	private int next;

	public Vector3 currentPos {
		get { return _currentPos; }
	}

	public Vector3 lastPos {
		get { return _lastPos; }
	}

	/// <summary>
	/// Places the line's cells on the ground; a line laid for the first time starts at its start
	/// cell, a line laid again keeps how far it has gone.
	/// </summary>
	public void Layout (MapLayout layout) {
		points = new Vector3[] {
			layout.MapCoordToPixel (vo.startX, vo.startY),
			layout.MapCoordToPixel (vo.cornerX, vo.cornerY),
			layout.MapCoordToPixel (vo.endX, vo.endY)
		};
		if (next == 0) {
			_currentPos = _lastPos = points [0];
			next = 1;
		}
		transform.localPosition = _currentPos;
	}

	void Update () {
		if (points == null || next >= points.Length) {
			return;
		}
		_lastPos = _currentPos;
		_currentPos = Vector3.MoveTowards (_currentPos, points [next], speed * Time.deltaTime);
		if (_currentPos == points [next]) {
			next++;
		}
		transform.localPosition = _currentPos;
	}
}
