using UnityEngine;
using SELSAVIO;
using GKClient;

/// <summary>
/// A march on the HUD: where it goes and the time left; its button speeds the march up or
/// calls it back.
/// </summary>
public class WorkerBar : MonoBehaviour
{
	public Worker worker;
	public UILabel lblTarget;
	public UILabel lblTime;
	public UIButton btn;

	public void SetWorker(Worker worker)
	{
		this.worker = worker;
		lblTarget.text = "(" + worker.marchWorker.end_x + "," + worker.marchWorker.end_y + ")";
		Update();
	}

	/// <summary>
	/// Once the march's time is up, it has arrived (or is home).
	/// </summary>
	void Update()
	{
		if (worker.isBusy && worker.IsFinish)
		{
			MarchProxy.Instance.EndMarch(worker);
		}
		lblTime.text = Formatter.FormatTime(worker.Lefttime);
	}
}
