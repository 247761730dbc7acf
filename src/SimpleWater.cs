using UnityEngine;

/// <summary>
/// The water in the dragon's affection flask: its renderer's material (myMaterial) draws the
/// water up to a height from 0 (empty) to 1.
/// </summary>
public class SimpleWater : MonoBehaviour
{
	public MeshRenderer waterRenderer;

	public Material myMaterial
	{
		get { return waterRenderer.sharedMaterial; }
	}

	/// <summary>
	/// Sets the water level to height; animate (rise to it) and waves (a moving surface) are
	/// switches of the water's shader.
	/// </summary>
	public void SetHeight(float height, bool animate, bool waves)
	{
		myMaterial.SetFloat("_Height", height);
		myMaterial.SetFloat("_Animate", animate ? 1f : 0f);
		myMaterial.SetFloat("_Waves", waves ? 1f : 0f);
	}
}
