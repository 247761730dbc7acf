using UnityEngine;

/// <summary>
/// The HUD's left column: the recommended quest (a tap on its title claims it when done or goes
/// to it), the mark of a quest waiting to be claimed, the buff glow, the mark of new items and
/// the alliance's wars.
/// </summary>
public class LeftLayout : MonoBehaviour
{
	public Transform transQuest;
	public Transform transQuestTitle;
	public UILabel lblQuest;
	public GameObject questTip;
	public GameObject buffEffect;
	public GameObject itemPoint;
	public UILabel lblAllianceWar;

	public TaskVO currentRecommendTask;

	void Awake()
	{
		// As in the prefab: the quest's title is a button over the quest's text.
		transQuestTitle.gameObject.AddComponent<UIButton>();
		transQuestTitle.parent = transQuest;
		lblQuest.transform.parent = transQuestTitle;
	}

	/// <summary>
	/// Shows the recommended quest: a finished one first, so that it can be claimed, unless the
	/// label moves on to the next quest.
	/// </summary>
	public void setQuest(bool updateToNext)
	{
		currentRecommendTask = TaskProxy.Instance.getPlayerRecommendedTask(!updateToNext);
		lblQuest.text = currentRecommendTask != null ? TaskProxy.Instance.getTaskDesc(currentRecommendTask) : string.Empty;
		setAllianceQuest();
	}

	public void setAllianceQuest()
	{
		questTip.SetActive(TaskProxy.Instance.HaveClaimTask);
	}

	public void UpdateBuffButtonEffect()
	{
		buffEffect.SetActive(BuffProxy.Instance.getAllPlayerBuffs().Exists(b => b.status == BuffVO.STATUS_ON && b.end_time > Settings.ServerTime));
	}

	public void updateItemPoint()
	{
		itemPoint.SetActive(ItemProxy.Instance.isShowItemPoint());
	}

	public void UpdateAllianceWar()
	{
		int count = AllianceProxy.Instance.RallyCount;
		lblAllianceWar.text = count.ToString();
		lblAllianceWar.gameObject.SetActive(count > 0);
	}
}
