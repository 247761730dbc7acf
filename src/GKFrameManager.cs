using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using SELSAVIO;

/// <summary>
/// Opens and closes the windows of the frame by id. A window shows contents found by their
/// [ContentID]; the module names the window's frame style.
/// </summary>
public class GKFrameManager
{
	private static GKFrameManager instance;

	public static GKFrameManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GKFrameManager();
			}
			return instance;
		}
	}

	private static Dictionary<string, Type> contentTypes;

	internal GKFrame frame;

	/// <summary>
	/// The scene's frame; without one, a frame object is made.
	/// </summary>
	public GKFrame GKFrame
	{
		get
		{
			if (frame == null)
			{
				frame = new GameObject("GKFrame").AddComponent<GKFrame>();
			}
			return frame;
		}
	}

	/// <summary>
	/// Opens the window, or takes the one already open under that id, and shows the content in it.
	/// </summary>
	public GKWindow Show(string windowId, string contentId, object data = null, string module = "popbigwindow")
	{
		GKWindow window = GKFrame.GetWindow(windowId) ?? GKFrame.OpenWindow(windowId, module);
		window.ShowContent(contentId, data);
		return window;
	}

	public void Hide(string windowId)
	{
		GKFrame.CloseWindow(windowId);
	}

	/// <summary>
	/// The GKContent class that declares the content id, or null; the loaded assemblies are read once.
	/// </summary>
	internal static Type ContentType(string contentId)
	{
		if (contentTypes == null)
		{
			contentTypes = new Dictionary<string, Type>();
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type type in types)
				{
					if (type == null || !typeof(GKContent).IsAssignableFrom(type))
					{
						continue;
					}
					foreach (ContentIDAttribute id in type.GetCustomAttributes(typeof(ContentIDAttribute), false))
					{
						contentTypes[id.ContentID] = type;
					}
				}
			}
		}
		Type found;
		contentTypes.TryGetValue(contentId, out found);
		return found;
	}
}
