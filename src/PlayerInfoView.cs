using UnityEngine;
using SELSAVIO;
using GKServer;

/// <summary>
/// The player's profile (player_info_view): its body is PlayerAvatarView, one's own or another
/// player's; on one's own, ChangePlayerAvatarListView picks a new avatar.
/// </summary>
[ContentID("player_info_view")]
[SELSAVIO.MVC.RegisterAttribute(typeof(PlayerInfoViewMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class PlayerInfoView : GKContent
{
	public PlayerAvatarView avatarView;
	public ChangePlayerAvatarListView changeAvatarList;

	void Awake ()
	{
		// Once a portrait has faded out, the new one loads and fades back in.
		FadedOut (avatarView.Avatar_avatar, avatarView.endSetPlayerAvatar);
		FadedOut (changeAvatarList.avatarTexture, changeAvatarList.endSetPlayerAvatar);
	}

	static void FadedOut (UITexture texture, EventDelegate.Callback then)
	{
		TweenAlpha tween = texture.GetComponent<TweenAlpha> ();
		EventDelegate.Add (tween.onFinished, () => {
			if (tween.direction == AnimationOrTween.Direction.Forward) {
				then ();
			}
		});
	}

	public void initData (ApiPlayerInfoVO playerInfo)
	{
		changeAvatarList.hide ();
		avatarView.initUI (playerInfo.id == PlayerProxy.Instance.playerId);
		avatarView.initData (playerInfo);
		avatarView.setStamina ();
	}

	public void OnClickChangeAvatar ()
	{
		changeAvatarList.show ();
	}

	public void OnClickAddStamina ()
	{
		QuickWindow.instance.Show ("fast_use_item_window", ItemProxy.Instance.getAddStaminaItemData ());
	}

	public void OnClickAddAction ()
	{
		QuickWindow.instance.Show ("fast_use_item_window", ItemProxy.Instance.getAddActionItemData ());
	}

	/// <summary>
	/// The picker's OK: the avatar change item is used, or bought and used, with the chosen avatar.
	/// </summary>
	public void clickChangePlayerAvatar (object avatar)
	{
		changeAvatarList.hide ();
		if (ItemProxy.Instance.isPlayerItem (ItemProxy.ID_CHANGE_AVATAR)) {
			ItemProxy.Instance.useItem (ItemProxy.ID_CHANGE_AVATAR, 1, avatar);
		} else {
			ItemProxy.Instance.getAndUseItem (ItemProxy.ID_CHANGE_AVATAR, 1, avatar);
		}
	}

	public void clickChangePlayerAvatarClose ()
	{
		changeAvatarList.hide ();
	}
}
