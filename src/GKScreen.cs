using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Screen-wide camera state: the cameras that blur the world while a wheel spins.
/// </summary>
public class GKScreen : Singleton<GKScreen>
{
	public List<Camera> blurCameras = new List<Camera>();

	public bool isMotionBlur { get; private set; }

	/// <summary>
	/// Takes the cameras of the loaded scene as the ones to blur.
	/// </summary>
	public void initBlurCameras()
	{
		blurCameras.Clear();
		blurCameras.AddRange(Object.FindObjectsOfType<Camera>());
	}

	/// <summary>
	/// The blur itself is an image effect on blurCameras; the state is kept for what reads it
	/// back.
	/// </summary>
	public void SetMotionBlur(bool isBlur)
	{
		isMotionBlur = isBlur;
	}
}
