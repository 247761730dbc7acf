using UnityEngine;

/// <summary>
/// Draw order of the renderers under an object among the NGUI panels: their materials take
/// renderQueue (when above 0) and, with setorder, their sorting order takes sortingOrder.
/// </summary>
public class DepthAdjust : MonoBehaviour
{
	public int renderQueue;
	public bool setorder;
	public int sortingOrder;

	public void LateUpdate()
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
			if (renderQueue > 0) {
				foreach (Material m in r.materials) {
					m.renderQueue = renderQueue;
				}
			}
			if (setorder) {
				r.sortingOrder = sortingOrder;
			}
		}
	}
}
