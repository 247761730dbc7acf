/*
 * ShowToaster runs Toast as a coroutine on the GKFrame held by GKFrameManager. Toast waits out a
 * positive delay, adds a label object with an icon child under that frame, and destroys it after
 * SHOW_TIME seconds. ParseToaster and ParseAlert look the key up in I18n with its arguments, and
 * give a toast with the default icon or a GKAlert.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO.MVC;
using SELSAVIO.I18N;

/// <summary>
/// Shows short messages over the screen for a few seconds, after an optional delay; a server
/// notice's text key becomes a toast or an alert.
/// </summary>
public class ToasterProxy : Proxy
{
	public new const string NAME = "ToasterProxy";

	public const float SHOW_TIME = 3f;

	public ToasterProxy() : base(NAME, null)
	{
	}

	public static ToasterProxy Instance
	{
		// Null when RetrieveProxy's result is not a ToasterProxy.
		get { return Facade.Instance.RetrieveProxy(NAME) as ToasterProxy; }
	}

	public void ShowToaster(string text, string icon, float delay = 0f)
	{
		GKFrame frame = GKFrameManager.Instance.GKFrame;
		frame.StartCoroutine(Toast(frame, text, icon, delay));
	}

	public void ParseToaster(string id, Dictionary<string, object> args)
	{
		ShowToaster(I18n.T(id, args), ToasterIconConstants.DEFAULT);
	}

	public void ParseAlert(string id, Dictionary<string, object> args)
	{
		GKAlert.Show(I18n.T(id, args), I18n.T("common.notice"));
	}

	private IEnumerator Toast(GKFrame frame, string text, string icon, float delay)
	{
		// A zero or negative delay builds the toast at once, before StartCoroutine returns.
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		GameObject toaster = new GameObject("toaster");
		toaster.transform.SetParent(frame.transform, false);
		toaster.AddComponent<UILabel>().text = text;
		GameObject ico = new GameObject("icon");
		ico.transform.SetParent(toaster.transform, false);
		ico.AddComponent<UISprite>().spriteName = icon;
		yield return new WaitForSeconds(SHOW_TIME);
		Object.Destroy(toaster);
	}
}
