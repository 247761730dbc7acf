using System;
using GKClient;
using SELSAVIO.I18N;

/// <summary>
/// Shows an Alert box in the "alert" window; a second alert opens over the first. Either button
/// closes its box, then runs its callback. An error or a warning shows on the red title.
/// </summary>
public static class GKAlert
{
	public const string ID = "alert";

	public static void Show(string desc, string title = "", ALERT_LEVEL level = ALERT_LEVEL.NOTICE, int flag = AlertInfo.CONFIRM_BIT,
		string confirmLabel = "", Action confirmCallback = null, Action cancelCallback = null, string cancelLabel = "",
		NGUIText.Alignment alignment = NGUIText.Alignment.Center)
	{
		AlertInfo info = new AlertInfo(title, desc, flag,
			string.IsNullOrEmpty(confirmLabel) ? I18n.T("common.confirm") : confirmLabel, confirmCallback, cancelCallback,
			string.IsNullOrEmpty(cancelLabel) ? I18n.T("common.cancel") : cancelLabel);
		GKWindow window = GKFrameManager.Instance.Show(ID, ID, info, ID);
		Alert alert = window.content.AddComponent<Alert>();
		alert.red.gameObject.SetActive(level != ALERT_LEVEL.NOTICE);
		alert.normal.gameObject.SetActive(level == ALERT_LEVEL.NOTICE);
		alert.lblContent.alignment = alignment;
		alert.setData(info);
		EventDelegate.Add(alert.btnOk.onClick, () => {
			window.Back();
			alert.OnOK();
		});
		EventDelegate.Add(alert.btnCanel.onClick, () => {
			window.Back();
			alert.OnCancel();
		});
	}
}
