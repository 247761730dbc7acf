using UnityEngine;

/// <summary>
/// Greys a texture out and back by swapping its shader.
/// </summary>
public class ImageEffect
{
	public const string GRAY_SHADER = "Unlit/Transparent Colored Gray";
	public const string NORMAL_SHADER = "Unlit/Transparent Colored";

	public static void TurnGray(UITexture texture)
	{
		texture.shader = Shader.Find(GRAY_SHADER);
	}

	public static void TurnNormal(UITexture texture)
	{
		texture.shader = Shader.Find(NORMAL_SHADER);
	}
}
