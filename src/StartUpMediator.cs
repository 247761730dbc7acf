using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO.Net;

/// <summary>
/// Shows the network's alerts on the loading screen (NetRTS.ShowLoadingAlert) and hides them when
/// told; the alert's buttons run what NetRTS gave them. Each step of the loading chain moves the
/// loading bar on; the last fills it.
/// </summary>
public class StartUpMediator : Mediator
{
	public new const string NAME = "StartUpMediator";
	public const string HIDE_ALERT = "hide_start_up_net_error";

	/// <summary>
	/// The loading chain's steps in the order they run (AfterNetConnectCommand).
	/// </summary>
	private static readonly string[] STEPS = {
		"loadGDSNotification", "initBuildingNotification", "gdsItemNotification", "playerItemNotification",
		"gdsBuffNotification", "playerBuffNotification", "initStoreNotification", "gdsPurchaseNotification",
		"initIapListNotification", "gdsSkillNotification", "playerSkillNotification", "gdsAllianceResearchNotification",
		"gdsResearchNotification", "initResearchNotification", "initHospitalNotification", "initTaskNotification",
		"initAllianceTaskNotification", "initPersonalTaskNotification", "initVipTaskNotification", "mainGameNotification"
	};

	public StartUpMediator (StartUp view) : base (NAME, view)
	{
	}

	private StartUp StartUp
	{
		get{ return ViewComponent as StartUp; }
	}

	public override IDictionary<string, Action<INotification>> ListNotificationInterests ()
	{
		var interests = new Dictionary<string, Action<INotification>> {
			{ NetErrorNotication.LOADING_ALERT, ShowAlert },
			{ HIDE_ALERT, HideAlert }
		};
		for (int i = 0; i < STEPS.Length; i++) {
			int percent = i * 100 / (STEPS.Length - 1);
			interests.Add (STEPS [i], notification => Progress (percent));
		}
		return interests;
	}

	private void Progress (int percent)
	{
		StartUp.progressBar.SetProgress (percent);
		if (percent >= 100) {
			StartUp.progressBar.oncomplete ();
		}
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
