/*
 * A profile header for a player. initUI(isOwn) shows the stamina, action, exp and change-avatar
 * controls for the local player, and shows the message, alliance and gift controls for anyone
 * else. initData fills in exp, level, portrait and the skill-point marker from an ApiPlayerInfoVO.
 * An avatar change runs in two steps: setPlayerAvatar fades the portrait out, and
 * endSetPlayerAvatar loads PlayerProxy's avatar and fades it back in. OnDestroy unloads a texture
 * whose key is built from avatar, so avatar must follow every portrait loaded.
 */
using GKServer;
using UnityEngine;

public class PlayerAvatarView : MonoBehaviour
{
    public UIProgressBar Avatar_EXP_progress;
    public UILabel Avatar_EXP_label;
    public GameObject Avatar_stamina_progress;
    public GameObject Avatar_action_progress;
    public UILabel Avatar_stamina_label;
    public UILabel Avatar_action_label;
    public UITexture Avatar_avatar;
    public UILabel Avatar_message_label;
    public UILabel Avatar_alliance_label;
    public UILabel Avatar_skills_label;
    public UILabel Avatar_sendgift_label;
    public GameObject Avatar_more_points;
    public UIButton Avatar_changeavatar_btn;
    public UIButton Avatar_addstamina_btn;
    public UIButton Avatar_addaction_btn;
    public UILabel Avatar_Level;

    public UITexture EQUIP_weapon_ico;
    public UILabel EQUIP_weapon_level;
    public UITexture EQUIP_TOP_ico;
    public UILabel EQUIP_TOP_level;
    public UITexture EQUIP_shoes_ico;
    public UILabel EQUIP_shoes_level;
    public UITexture EQUIP_helmit_ico;
    public UILabel EQUIP_helmit_level;
    public UITexture EQUIP_pants_ico;
    public UILabel EQUIP_pants_level;
    public UITexture EQUIP_ACC_ico;
    public UILabel EQUIP_ACC_level;

    public GameObject indictor;

    /// <summary>
    /// Guards initLocal so the localized labels are set only once.
    /// </summary>
    private bool isInitLocal;
    private bool isOwn;
    public int preAvatar { get; set; }
    public ApiPlayerInfoVO playerInfo { get; set; }

    public int avatar { get; set; }

    public void initLocal()
    {
        if (isInitLocal)
            return;
        isInitLocal = true;

        Avatar_message_label.text = SELSAVIO.I18N.I18n.T("common.message");
        Avatar_alliance_label.text = SELSAVIO.I18N.I18n.T("common.alliance");
        Avatar_skills_label.text = SELSAVIO.I18N.I18n.T("common.skills");
        Avatar_sendgift_label.text = SELSAVIO.I18N.I18n.T("common.grantgift.tab");
    }

    /// <summary>
    /// Call initUI before initData and setStamina, because isOwn gates their stamina and action
    /// updates.
    /// </summary>
    public void initUI(bool isOwn)
    {
        initLocal();

        this.isOwn = isOwn;

        Avatar_skills_label.transform.parent.gameObject.SetActive(isOwn);
        Avatar_changeavatar_btn.gameObject.SetActive(isOwn);
        Avatar_stamina_progress.gameObject.SetActive(isOwn);
        Avatar_action_progress.gameObject.SetActive(isOwn);
        Avatar_addstamina_btn.gameObject.SetActive(isOwn);
        Avatar_addaction_btn.gameObject.SetActive(isOwn);
        Avatar_EXP_progress.gameObject.SetActive(isOwn);
        Avatar_alliance_label.transform.parent.gameObject.SetActive(!isOwn);
        Avatar_message_label.transform.parent.gameObject.SetActive(!isOwn);

        // setSendGift reads isOwn, so it has to run after the assignment above.
        setSendGift();
        gameObject.SetActive(true); ;
    }

    public void initData(ApiPlayerInfoVO apivo)
    {
        playerInfo = apivo;
        avatar = apivo.avatar;

        setExp(apivo.currentEXP, apivo.totalEXP);
        // initData updates only stamina, and only for the local player. The action label changes
        // only through the parameterless setStamina().
        if (apivo.id == PlayerProxy.Instance.playerId)
        {
            setStamina(apivo.currentStamina, apivo.totalStamina, 621);
        }
        Avatar_Level.text = SELSAVIO.I18N.I18n.T("common.lv")+apivo.level;

        PlayerProxy.Instance.loadHeroAvatar(playerInfo.avatar, this, indictor, Avatar_avatar, null, "hero_avatar", true);

        // The marker shows when either normal or monster skill points remain.
        Avatar_more_points.SetActive(PlayerProxy.Instance.skillPointNormal > 0 || PlayerProxy.Instance.skillPointMonster > 0);
    }

    public void setSendGift()
    {
        Avatar_sendgift_label.transform.parent.gameObject.SetActive(!isOwn && ItemProxy.Instance.isPlayerItem(ItemProxy.ID_SENDGIFT));
    }

    public void setExp(long currExp, long totalExp)
    {
        // Example: 250 of 1000 gives 0.25. With totalExp 0 the float division yields Infinity, or
        // NaN when both values are 0.
        Avatar_EXP_progress.value = (float)currExp / totalExp;
        Avatar_EXP_label.text = string.Format(SELSAVIO.I18N.I18n.T("common.exp.value"), currExp.FormatWithComma(), totalExp.FormatWithComma());
    }

    public void setStamina()
    {
        setStamina(PlayerProxy.Instance.CurrentStamina, PlayerProxy.Instance.TotalStamina, PlayerProxy.Instance.StaminaLeftTime);
        setAction(PlayerProxy.Instance.CurrentAction, PlayerProxy.Instance.TotalAction, PlayerProxy.Instance.ActionLeftTime);
    }

    private void setStamina(long currentStamina, long totalStamina, int staminaTime)
    {
        if (!isOwn)
            return;
        string stamina = string.Format("{0}/{1}", currentStamina.FormatWithComma(), totalStamina.FormatWithComma());
        Avatar_stamina_label.text = stamina;
        // The add button shows only below the maximum. For example, 80/100 shows it and 100/100
        // hides it.
        Avatar_addstamina_btn.gameObject.SetActive(currentStamina < totalStamina);
    }

    private void setAction(int currentAction, long totalAction, int actionTime)
    {
        if (!isOwn)
            return;
        string action = string.Format("{0}/{1}", currentAction.FormatWithComma(), totalAction.FormatWithComma());

        Avatar_action_label.text = action;
        Avatar_addaction_btn.gameObject.SetActive(currentAction < totalAction);
    }

    public void setPlayerAvatar()
    {
        TweenAlpha tween = Avatar_avatar.GetComponent<TweenAlpha>();
        tween.PlayForward();
    }

    /// <summary>
    /// Only the cached playerInfo is updated here. No label changes.
    /// </summary>
    public void setPlayerName() {
        playerInfo.name = PlayerProxy.Instance.Name;
        playerInfo.level = PlayerProxy.Instance.Level;
    }

    public void endSetPlayerAvatar()
    {
        // The new id is read from PlayerProxy, not from playerInfo's previous value.
        playerInfo.avatar = PlayerProxy.Instance.Avatar;
        avatar = playerInfo.avatar;
        PlayerProxy.Instance.loadHeroAvatar(playerInfo.avatar, this, indictor, Avatar_avatar, () =>
        {
            TweenAlpha tween = Avatar_avatar.GetComponent<TweenAlpha>();
            tween.PlayReverse();
        }, "hero_avatar", true);
        preAvatar = playerInfo.avatar;
    }

    void OnDestroy()
    {
        // The key is built from avatar, which endSetPlayerAvatar and initData keep current.
        string avatarKey = "hero_avatar_" + avatar;
        SELSAVIO.AssetBundles.Bundles.Instance.UnloadAsset(avatarKey, typeof(Texture2D), this, true);
    }
}
