using UnityEngine;

/// <summary>
/// The player's corner of the HUD: the hero's icon, level, VIP, experience, stamina and action
/// points, a mark while skill points wait to be spent and a glow while a buff is on.
/// </summary>
public class GKAvatar : MonoBehaviour
{
	public UITexture avatarIco;
	public UILabel lblLevel;
	public UILabel lblVIP;
	public UISlider expBar;
	public UISlider staminaBar;
	public UISlider actionBar;
	public GameObject skillTip;
	public GameObject buffEffect;
	public GameObject bomb_animation;
	public TweenColor[] collectXPEffects;

	void Awake()
	{
		// The VIP animation waits until the tutorial plays it.
		bomb_animation.SetActive(false);
	}

	public void SetAvatar(int avatar)
	{
		avatarIco.mainTexture = PlayerProxy.Instance.loadIcoTexture(avatar);
	}

	public void SetExp(long current, long total)
	{
		expBar.value = total > 0 ? (float)current / total : 0f;
	}

	public void SetLevel(int level)
	{
		lblLevel.text = level.ToString();
	}

	public void SetStamina(int current, int total)
	{
		staminaBar.value = total > 0 ? (float)current / total : 0f;
	}

	public void SetAction(int current, int total)
	{
		actionBar.value = total > 0 ? (float)current / total : 0f;
	}

	public void SetVIP(string vip)
	{
		lblVIP.text = "VIP " + vip;
	}

	public void SetSkillStatus()
	{
		skillTip.SetActive(PlayerProxy.Instance.skillPointNormal > 0 || PlayerProxy.Instance.skillPointMonster > 0);
	}

	public void showBuffEffect()
	{
		buffEffect.SetActive(BuffProxy.Instance.getAllPlayerBuffs().Exists(b => b.status == BuffVO.STATUS_ON && b.end_time > Settings.ServerTime));
	}

	/// <summary>
	/// The VIP as the VIP's settings last came from the server.
	/// </summary>
	public void updateVIPActive()
	{
		SetVIP(PlayerProxy.Instance.GetVip());
	}
}
