/*
 * Pulses the transform's scale and material alpha in an endless linear tween while enabled, and
 * kills the tweens on the transform when disabled.
 */
using UnityEngine;


public class MapSelectAnim : MonoBehaviour {
	public float time = 0.3f;
	public float scale = 1.2f;
	public float alpha = 0.1f;
	public float delay = 0.2f;

	void OnEnable () {
		Go.to (transform, time, new GoTweenConfig ().scale (scale).materialColor (new Color (1, 1, 1, alpha), "_Color").setEaseType (GoEaseType.Linear).setIterations (-1));
	}

	void OnDisable () {
		Go.killAllTweensWithTarget (transform);
	}
}
