/*
 * Seven-day login dialog made of day cells, a claim button and a help panel, all driven by a
 * SevenDaysViewVO. UpdateData stores the VO, redraws every cell, and then enables or disables
 * claiming. Claimed advances the VO through its own OnClaim and redraws. Claim taps leave through
 * OnClaimHandler with the current day. Cell taps arrive at OnClickCell and show an item tip.
 */
using UnityEngine;
using System.Collections.Generic;
using SELSAVIO;
using System;
using GKServer;
using GKClient;
using GKView;
using SELSAVIO.MVC;

[ContentID("sevendays_login_content")]
[Register(typeof(SevenDaysLoginViewMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class SevenDaysLoginView : GKContent
{
    public Action<int> OnClaimHandler;

    public UIButton btnClaim;
    public UILabel lblClaim;
    public UILabel lblTips;

    public SevenDaysLoginViewCell[] cells;
    public UIHelpContent helpContent;
    public UIButton btnHelp;

    private SevenDaysViewVO m_SevenDaysVO;

    void Awake()
    {
        lblClaim.text = SELSAVIO.I18N.I18n.T("common.claim");
        InitHelpContent();

        Transform leftMenu = transform.Find("bgs");
        Transform npc = leftMenu.Find("npc");
        if (npc != null)
            Utils.setNpc(npc.gameObject, leftMenu.transform, false);
    }

    public void InitHelpContent()
    {
        // Replaces the prefab reference with a hidden instance placed under this view; its close
        // callback brings the help button back.
        helpContent = Instantiate(helpContent);
        helpContent.transform.parent = transform;
        helpContent.transform.Reset();
        helpContent.transform.localPosition = new Vector3(250f, -165f, 0f);
        helpContent.Hide();
        helpContent.SetAttr(SELSAVIO.I18N.I18n.T("dialog.sevendaylogin.title"), SELSAVIO.I18N.I18n.T("dialog.sevendaylogin.desc"), delegate () {
            btnHelp.gameObject.SetActive(true);
            helpContent.Hide();
        });
    }

    public void UpdateData(SevenDaysViewVO vo)
    {
        m_SevenDaysVO = vo;
        Refresh();
    }

    void Refresh()
    {
        // Entry i goes to cells[i], so the list must not be longer than the cells array.
        for (int i = 0; i < m_SevenDaysVO.list.Count; i++)
        {
            cells[i].SetData(m_SevenDaysVO.list[i], m_SevenDaysVO.day);
        }

        if (m_SevenDaysVO.canClaim)
        {
            Utils.enabledButton(btnClaim);
            // cells[day] is the next cell to claim. With day 2, the cells tagged 1 and 2 show as
            // claimed, and cells[2], tagged 3, gets the effect.
            cells[m_SevenDaysVO.day].PlayerEffect();
            lblClaim.text = SELSAVIO.I18N.I18n.T("common.claim");
        }
        else
        {
            Utils.disabledButton(btnClaim);
            lblClaim.text = SELSAVIO.I18N.I18n.T("common.claimed");
        }

        lblTips.text = SELSAVIO.I18N.I18n.T("dialog.sevendaylogin.tips", new Dictionary<string, object>(){
                {"Day", m_SevenDaysVO.day}
            });
    }
   
    public void OnClaim()
    {
        if (OnClaimHandler != null)
        {
            OnClaimHandler(m_SevenDaysVO.day);
        }
    }

    public void OnClickCell(SevenDayItemVO vo)
    {
        ItemVO itemvo = ItemProxy.Instance.getGdsItemVO(vo.item_id);
        // Cells are looked up by tag minus one, so each cell's tag must equal its array index plus
        // one.
        UITexture tex = this.cells[vo.tag - 1].ico;
        Vector3 pos = tex.transform.localPosition;
        // The tip anchor sits 20 units left of the icon's left edge and 150 units above it. For a
        // 100-wide icon, x moves by 70.
        pos.x = pos.x - tex.width / 2f - 20f;
        pos.y = pos.y + 150;
        pos = tex.transform.localToWorldMatrix.MultiplyPoint(pos);
        UIItemTip.Show(itemvo.name, itemvo.desc, 0, UICamera.current.GetComponent<Camera>().WorldToScreenPoint(pos));
    }

    public void OnClickHelp()
    {
        btnHelp.gameObject.SetActive(false);
        helpContent.Show();
    }

    public void Claimed()
    {
        m_SevenDaysVO.OnClaim();
        UpdateData(m_SevenDaysVO);
    }

    public Vector3 GetFlyPos()
    {
        // The mediator reads this before calling Claimed, so the reward effect starts at the cell
        // that was just claimed.
        return cells[m_SevenDaysVO.day].ico.transform.position;
    }
}
