/*
 * Pop-up panel for a throne title. It shows the holder, the time left, a player-info button, and
 * as many buffs as there are label pairs. Show records where the panel was opened from and
 * activates it. SetData fills it and starts a one-second countdown. Hide deactivates it and runs
 * the callback passed to SetData.
 */
using System;
using UnityEngine;
using SELSAVIO;

public class ThroneKingBuff : MonoBehaviour
{
    public UILabel lblTitle;
    public ThroneTitleIco title;
    public UILabel lblPlayerName;
    public UILabel lblLeftTime;

    public UILabel[] lblBuffTitles;
    public UILabel[] lblBuffTitleValues;

    public UILabel lblPlayerLabel;
    public UIButton btnPlayerinfo;

    private ThroneTitleVO vo;
    /// <summary>
    /// Set by Show and read by SetData, so Show must come before SetData for the player-info button
    /// to reflect the caller.
    /// </summary>
    private int from = 0;
    private Action callBack;

    public void SetData(ThroneTitleVO vo,Action callBack = null)
    {
        this.vo = vo;
        this.callBack = callBack;
        lblTitle.text = SELSAVIO.I18N.I18n.T("common.thronetitledetail");
        title.SetThroneTitle(vo.titleType);
        lblPlayerName.text = vo.playerName;

        lblPlayerLabel.text = SELSAVIO.I18N.I18n.T("common.userinfo");
        // The button appears only for a real player, only when the panel was opened with from
        // equal to 1, and only while GKGameVO.kid equals GKGameVO.CurrentKid.
        if (vo.playerId > 0 && from == 1 && GKGameVO.kid == GKGameVO.CurrentKid)
        {
            btnPlayerinfo.gameObject.SetActive(true);
            Utils.enabledButton(btnPlayerinfo);
        }else
        {
            btnPlayerinfo.gameObject.SetActive(false);
        }

        UpdateTime();
        if (IsInvoking("UpdateTime"))
            CancelInvoke("UpdateTime");
        InvokeRepeating("UpdateTime",0,1f);

        AddBuff();


    }

    void UpdateTime()
    {
        // The countdown clears its label and stops once the title has no player or no time left.
        if(vo.playerId > 0 && vo.LeftTime > 0)
        {
            lblLeftTime.text = SELSAVIO.I18N.I18n.T("common.ending") + ": "+ Formatter.FormatTime(vo.LeftTime, false);
        }else
        {
            lblLeftTime.text = string.Empty;
            CancelInvoke("UpdateTime");
        }
    }

    public void OnClickPlayerInfo()
    {
        if (vo.playerId > 0)
        {
            // The player info dialog and this panel both close, running the callback, before the
            // other player's info is requested.
            GKFrameManager.Instance.Hide("playerinfoview_dialog");
            Hide();
            NetProxy.Instance.OnGetOtherPlayerInfo(vo.playerId);
        }
    }

    private void AddBuff()
    {
        // Every label pair is cleared first so buffs from a previous title do not linger;
        // lblBuffTitleValues must be at least as long as lblBuffTitles.
        for(int i = 0;i < lblBuffTitles.Length; i++)
        {
            lblBuffTitles[i].text = string.Empty;
            lblBuffTitleValues[i].text = string.Empty;
        }
        if(vo.buff != null)
        {
            int count = 0;
            foreach(var kv in vo.buff)
            {
                if(count < lblBuffTitles.Length)
                {
                    var proprtyEnum = PropertyProxy.Instance.GetProperyEnum(kv.Key);
                    // continue also skips count++, so a TITLE_BONUS entry takes no label slot.
                    if (proprtyEnum == PropertyConstants.TITLE_BONUS)
                        continue;
                    var buffName = Utils.getPropertyName(proprtyEnum);
                    // Non-negative values get a plus sign: 5 becomes +5%, 0 becomes +0%, and -3
                    // stays -3%.
                    string value = kv.Value >= 0 ? "+" + kv.Value + "%" : kv.Value+"%";

                    lblBuffTitles[count].text = buffName;
                    // The full map view buff always reads 100%, whatever its stored value.
                    if (proprtyEnum == PropertyConstants.FULL_MAP_VIEW)
                    {
                        lblBuffTitleValues[count].text = "100%";
                    }
                    else
                    {
                        lblBuffTitleValues[count].text = value;
                    }
                }
                count++;
            }
        }


    }

    public void Show(int from)
    {
        this.from = from;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
        if (callBack != null)
        {
            callBack();
        }
    }

    public void OnClickMask()
    {
        Hide();
    }
}
