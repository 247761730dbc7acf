using UnityEngine;
using SELSAVIO;

/// <summary>
/// Points the player at the quest reward to claim while the city runs short of resources: the
/// hint shows between StartClaimMonitor and StopClaimMonitor.
/// </summary>
[Register(typeof(QuestTutorialMonitorMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class QuestTutorialMonitor : MonoBehaviour
{
	public GameObject claimHint;

	public void StartClaimMonitor()
	{
		claimHint.SetActive(true);
	}

	public void StopClaimMonitor()
	{
		claimHint.SetActive(false);
	}
}
