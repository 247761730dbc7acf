using System;
using UnityEngine;

/// <summary>
/// A screen's help panel: a title (which a screen may hide), a text and a close button whose
/// callback the screen gives, and what to run when it shows.
/// </summary>
public class UIHelpContent : MonoBehaviour
{
	public UILabel lblTitle;
	public UILabel lblContent;
	public UIButton btnClose;

	private Action closeCallback;
	private Action showCallback;

	public void Awake()
	{
		EventDelegate.Add(btnClose.onClick, OnClose);
	}

	public void SetAttr(string title, string content, Action onClose, bool hideTitle = false, Action onShow = null)
	{
		lblTitle.text = title;
		lblTitle.gameObject.SetActive(!hideTitle);
		lblContent.text = content;
		closeCallback = onClose;
		showCallback = onShow;
	}

	public void Show()
	{
		gameObject.SetActive(true);
		if (showCallback != null) {
			showCallback();
		}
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
