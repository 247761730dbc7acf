using UnityEngine;

/// <summary>
/// Lets a logo float up and down while isStop is false.
/// </summary>
public class FlagFloat : MonoBehaviour
{
	public bool isStop = true;
	public float amplitude = 5f;
	public float period = 2f;

	private Vector3 origin;
	private float time;

	public void Awake()
	{
		origin = transform.localPosition;
	}

	public void Update()
	{
		if (isStop) {
			return;
		}
		time += Time.deltaTime;
		transform.localPosition = origin + new Vector3(0f, amplitude * Mathf.Sin(time * 2f * Mathf.PI / period), 0f);
	}
}
