/*
 * Scrolls the texture vertically at 0.15 per second and subtracts 1 whenever the offset reaches 1,
 * keeping it in range.
 */
using UnityEngine;

public class MapKingSafetyEffect : MonoBehaviour {
	public MeshRenderer renderer;
	
	// Update is called once per frame
	void Update () {
		Vector2 offset = renderer.material.mainTextureOffset;
		offset.y += Time.deltaTime * 0.15f;
		if (offset.y >= 1.0f)
		{
			offset.y -= 1.0f;
		}
		renderer.material.mainTextureOffset = offset;
	}
}
