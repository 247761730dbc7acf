using UnityEngine;
using SELSAVIO;
using SELSAVIO.I18N;
using GKClient;

/// <summary>
/// A builder on the HUD: the time left of its building job, or idle. The paid builder has no
/// worker until the player pays for it.
/// </summary>
public class BuildingWorkerBar : MonoBehaviour
{
	public Worker worker;
	public UILabel lblTime;

	public void SetWorker(Worker worker)
	{
		this.worker = worker;
		Update();
	}

	public void ActivePayWorker(Worker worker)
	{
		SetWorker(worker);
	}

	/// <summary>
	/// Once the job's time is up, it ends.
	/// </summary>
	void Update()
	{
		if (worker != null && worker.isBusy && worker.IsFinish)
		{
			CityProxy.Instance.EndJob(worker, null);
		}
		if (worker != null && worker.isBusy && !worker.IsFinish)
		{
			lblTime.text = Formatter.FormatTime(worker.Lefttime);
		}
		else
		{
			lblTime.text = I18n.T("chrome.builder.idle");
		}
	}
}
