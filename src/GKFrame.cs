using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's layer of windows, each under its id.
/// </summary>
public class GKFrame : MonoBehaviour
{
	private readonly Dictionary<string, GKWindow> windows = new Dictionary<string, GKWindow>();

	void Awake()
	{
		GKFrameManager.Instance.frame = this;
	}

	public bool HasWindow(string id)
	{
		return windows.ContainsKey(id);
	}

	internal GKWindow GetWindow(string id)
	{
		GKWindow window;
		windows.TryGetValue(id, out window);
		return window;
	}

	internal GKWindow OpenWindow(string id, string module)
	{
		GameObject go = new GameObject(id);
		go.transform.SetParent(transform, false);
		GKWindow window = go.AddComponent<GKWindow>();
		window.id = id;
		window.bg.spriteName = module;
		windows[id] = window;
		return window;
	}

	/// <summary>
	/// The window goes with its contents, and so do their mediators; then CloseWindowNotication
	/// tells its id. A window not open is left alone.
	/// </summary>
	internal void CloseWindow(string id)
	{
		GKWindow window;
		if (!windows.TryGetValue(id, out window))
		{
			return;
		}
		windows.Remove(id);
		Destroy(window.gameObject);
		if (window.onClose != null)
		{
			window.onClose();
		}
		Facade.Instance.SendNotification(new CloseWindowNotication(id));
	}
}
