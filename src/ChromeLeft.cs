using UnityEngine;

/// <summary>
/// The HUD's buttons on the left over the map: the quests, and the count of unread mail.
/// </summary>
public class ChromeLeft : MonoBehaviour
{
	public UIButton btnQuest;
	public UILabel tipIco;

	public void SetQuestVisible(bool visible)
	{
		btnQuest.gameObject.SetActive(visible);
	}
}
