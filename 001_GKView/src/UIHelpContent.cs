using System;
using UnityEngine;

/// <summary>
/// A screen's help panel: a title, a text and a close button whose callback the screen gives.
/// </summary>
public class UIHelpContent : MonoBehaviour
{
	public UILabel lblTitle;
	public UILabel lblContent;
	public UIButton btnClose;

	private Action closeCallback;

	public void Awake()
	{
		EventDelegate.Add(btnClose.onClick, OnClose);
	}

	public void SetAttr(string title, string content, Action onClose)
	{
		lblTitle.text = title;
		lblContent.text = content;
		closeCallback = onClose;
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	private void OnClose()
	{
		if (closeCallback != null) {
			closeCallback();
		}
	}
}
