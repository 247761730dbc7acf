using UnityEngine;

/// <summary>
/// The highlight of a tapped city slot: the object swells and shrinks back over DURATION
/// seconds and, with fade, its renderers brighten and return. The owner calls Update each
/// frame and asks finished().
/// </summary>
public class FadeInAndOut
{
	public const float DURATION = 0.4f;
	public const float SCALE = 0.1f;

	private GameObject target;
	private Vector3 scale;
	private bool fade;
	private float start;

	public void AddHightLight(GameObject obj, bool fade)
	{
		if (target != null) {
			RemoveHightLight(target);
		}
		target = obj;
		scale = obj.transform.localScale;
		this.fade = fade;
		start = Time.time;
	}

	public void RemoveHightLight(GameObject obj)
	{
		if (target != null && target == obj) {
			Apply(0f);
		}
		target = null;
	}

	public void Update()
	{
		if (target != null) {
			Apply(Mathf.Sin(Mathf.Clamp01((Time.time - start) / DURATION) * Mathf.PI));
		}
	}

	public bool finished()
	{
		return target == null || Time.time - start >= DURATION;
	}

	private void Apply(float k)
	{
		target.transform.localScale = scale * (1f + SCALE * k);
		if (fade) {
			foreach (Renderer r in target.GetComponentsInChildren<Renderer>()) {
				r.material.color = Color.Lerp(Color.white, new Color(1.5f, 1.5f, 1.5f), k);
			}
		}
	}
}
