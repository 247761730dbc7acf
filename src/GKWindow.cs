using System;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;

/// <summary>
/// A window of the frame: a head over a stack of contents, the top one shown. The back button
/// returns to the content below, or closes the window from its first content. A content id that
/// no class declares shows as a blank object of that name.
/// </summary>
public class GKWindow : MonoBehaviour
{
	public string id;
	public GKWindowHead head;
	public UISprite bg;

	internal Action onClose;

	private readonly List<GameObject> contents = new List<GameObject>();
	private readonly List<object> datas = new List<object>();

	void Awake()
	{
		EventDelegate.Add(head.backButton.onClick, Back);
	}

	internal GameObject content
	{
		get { return contents[contents.Count - 1]; }
	}

	public void ShowContent(string contentId, object data)
	{
		if (contents.Count > 0)
		{
			content.SetActive(false);
		}
		GameObject go = new GameObject(contentId);
		go.SetActive(false);
		go.transform.SetParent(transform, false);
		contents.Add(go);
		datas.Add(data);
		Type type = GKFrameManager.ContentType(contentId);
		if (type != null)
		{
			((GKContent)go.AddComponent(type)).window = this;
		}
		Present(false);
	}

	public void CloseWindow()
	{
		GKFrameManager.Instance.Hide(id);
	}

	internal void Back()
	{
		if (contents.Count == 1)
		{
			CloseWindow();
			return;
		}
		Destroy(content);
		contents.RemoveAt(contents.Count - 1);
		datas.RemoveAt(datas.Count - 1);
		Present(true);
	}

	private void Present(bool isBack)
	{
		GKContent top = content.GetComponent<GKContent>();
		head.title = top != null ? top.title : string.Empty;
		content.SetActive(true);
		if (top != null)
		{
			top.Show(datas[datas.Count - 1], isBack);
		}
	}
}
