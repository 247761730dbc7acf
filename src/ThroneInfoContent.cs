/*
 * Shows the throne's current state: a title, a countdown, and, when there is a king, the king's
 * avatar, name, badge and alliance. In peace it counts down to the next battle; while the throne
 * is open it counts down the king's occupation. Each countdown runs on a one-second
 * InvokeRepeating timer that reads the ThroneVO on every tick. SetData can be called repeatedly,
 * so each branch cancels its own running timer before it starts a new one.
 */
using UnityEngine;
using SELSAVIO;
using GKClient;

public class ThroneInfoContent: MonoBehaviour
{
    public GameObject top;
    public GameObject bottom;

    public UILabel lblnoking;
    public UILabel lblTitle;

    public UITexture icoPlayer;
    public UILabel lblPlayerName;

    public AllianceBadge badge;
    public UILabel lblAllianceName;

    
    public UILabel lblTime;

    private ThroneVO vo;

    /// <summary>
    /// The king details at the bottom stay hidden until UpdateUI finds a king.
    /// </summary>
    public void Awake()
    {
        top.gameObject.SetActive(true);
        bottom.gameObject.SetActive(false);
    }

    public void SetData(ThroneVO throneVO)
    {
        vo = throneVO;
        UpdateUI();
    }

    void UpdateUI()
    {
        // Preparing and closed differ only in the title; both use the same next-battle countdown.
        if(vo.IsPeace)
        {
            if(vo.IsPrepare)
            {
                lblTitle.text = SELSAVIO.I18N.I18n.T("common.thronepreparestate");
            }else
            {
                lblTitle.text = SELSAVIO.I18N.I18n.T("common.throneclosestate");
            }

            // The direct call fills the label at once; the repeating invoke then refreshes it
            // every second.
            UpdateNextBattleTime();
            if (IsInvoking("UpdateNextBattleTime")) { 
                CancelInvoke("UpdateNextBattleTime");
            }
            InvokeRepeating("UpdateNextBattleTime", 0, 1f);


            if (vo.king == null)
            {
                lblnoking.text = SELSAVIO.I18N.I18n.T("common.nolastking");
                bottom.gameObject.SetActive(false);
            }else
            {
                lblnoking.text = string.Empty;
                SetKingIco();
                bottom.gameObject.SetActive(true);
            }

        }else
        {
            if (IsInvoking("UpdateOccupyTime"))
            {
                CancelInvoke("UpdateOccupyTime");
            }
            if (vo.king == null)
            {
                lblnoking.text = SELSAVIO.I18N.I18n.T("common.nokingoccupy");
                bottom.gameObject.SetActive(false);

                lblTitle.text = SELSAVIO.I18N.I18n.T("common.throneopenstate");
                lblTime.text = string.Empty;
            }else
            {
                lblnoking.text = string.Empty;
                bottom.gameObject.SetActive(true);
                lblTitle.text = SELSAVIO.I18N.I18n.T("common.throneopenstate");
                SetKingIco();

                UpdateOccupyTime();
                InvokeRepeating("UpdateOccupyTime", 0, 1f);
            }
        }

    }

    void UpdateNextBattleTime()
    {
        // This class never changes nextBattleTime; when it is zero or less, the label is cleared
        // and the timer stops itself.
        if (vo.nextBattleTime > 0)
        {
            lblTime.text = SELSAVIO.I18N.I18n.T("common.remainingtime") + ": " + Formatter.FormatTime(vo.nextBattleTime, false);
        }else
        {
            lblTime.text = string.Empty;
            CancelInvoke("UpdateNextBattleTime");
        }
    }

    void UpdateOccupyTime()
    {
        // When occupyTime reaches zero the timer stops, and the label keeps its last text.
        if (vo.occupyTime > 0)
        {
            lblTime.text = SELSAVIO.I18N.I18n.T("common.remainingtime")+ ": " + Formatter.FormatTime(vo.occupyTime, false);
        }
        else
        {
            CancelInvoke("UpdateOccupyTime");
        }
    }

    void SetKingIco()
    {
        PlayerProxy.Instance.loadIconTexture(vo.king.avatar, delegate(Texture2D obj)
        {
            icoPlayer.mainTexture = obj;
        });

        lblPlayerName.text = vo.king.playerName;
        badge.SetBadge(vo.king.badgeVO);
        lblAllianceName.text = vo.king.allianceName;
    }

    /// <summary>
    /// Requests the king's player info; does nothing when there is no king.
    /// </summary>
    public void OnClickPlayerInfo()
    {
        if (vo.king != null)
        {
            NetProxy.Instance.OnGetOtherPlayerInfo(vo.king.playerId);
        }
         
    }


}
