using System.Collections.Generic;
using UnityEngine;
using GKClient;

/// <summary>
/// The player's level-up: the level reached, the power and skill points it gives and its reward
/// items. The level shown is saved as the player's, so it shows once; closing it lets the next
/// level-up show.
/// </summary>
public class PlayerLevelup : MonoBehaviour
{
	public UILabel lblLevel;
	public UILabel lblPower;
	public UILabel lblSkillPoint;
	public UILabel lblRewards;
	public UIButton btnClose;

	public void show(int level)
	{
		lblLevel.text = level.ToString();
		lblPower.text = "+" + PlayerProxy.Instance.GetPowerByLevel(level).FormatWithComma();
		lblSkillPoint.text = "+" + PlayerProxy.Instance.GetSkillPointByLevel(level);
		List<string> rewards = new List<string>();
		foreach (ItemVO item in PlayerProxy.Instance.GetRewardItemsByLevel(level))
		{
			rewards.Add(ItemProxy.Instance.getItemName(item.id) + " x" + item.count);
		}
		lblRewards.text = string.Join("\n", rewards.ToArray());
		PlayerProxy.Instance.savePlayerLevel(level);
		gameObject.SetActive(true);
	}
}
