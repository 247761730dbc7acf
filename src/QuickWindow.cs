using System;

/// <summary>
/// The small window over the others: one content at a time; onClose runs when it closes.
/// </summary>
public class QuickWindow
{
	public const string ID = "quickwindow";

	private static QuickWindow _instance;

	public static QuickWindow instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new QuickWindow();
			}
			return _instance;
		}
	}

	public void Show(string contentId, object data, Action onClose = null)
	{
		Hide();
		GKFrameManager.Instance.Show(ID, contentId, data, ID).onClose = onClose;
	}

	public void Hide()
	{
		GKFrameManager.Instance.Hide(ID);
	}
}
