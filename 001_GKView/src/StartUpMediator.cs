using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO.Net;

/// <summary>
/// Shows the network's alerts on the loading screen (NetRTS.ShowLoadingAlert) and hides them when
/// told; the alert's buttons run what NetRTS gave them.
/// </summary>
public class StartUpMediator : Mediator
{
	public new const string NAME = "StartUpMediator";
	public const string HIDE_ALERT = "hide_start_up_net_error";

	public StartUpMediator (StartUp view) : base (NAME, view)
	{
	}

	private StartUp StartUp
	{
		get{ return ViewComponent as StartUp; }
	}

	public override IDictionary<string, Action<INotification>> ListNotificationInterests ()
	{
		return new Dictionary<string, Action<INotification>> {
			{ NetErrorNotication.LOADING_ALERT, ShowAlert },
			{ HIDE_ALERT, HideAlert }
		};
	}

	private void ShowAlert (INotification notification)
	{
		StartUp.alert.gameObject.SetActive (true);
		StartUp.alert.setData (notification.Body as AlertInfo);
	}

	private void HideAlert (INotification notification)
	{
		StartUp.alert.gameObject.SetActive (false);
	}
}
