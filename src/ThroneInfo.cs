/*
 * Three-tab throne dialog that switches between the throne info, king list and help panels. Each
 * tab handler activates its own panel, hides the other two, and then raises the matching Action so
 * the mediator can load that panel's data.
 */
using System;
using UnityEngine;
using SELSAVIO;
using GKClient;
using SELSAVIO.MVC;

[ContentID("throne_info_content")]
[Register(typeof(ThroneInfoMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class ThroneInfo : GKContent
{
    public Action OnClickThroneHandler;
    public Action OnClickTowerHandler;
    public Action OnClickKingsHandler;
    public Action OnClickThroneHelpHandler;

    public UIToggle tabThroneInfo;
    public UILabel lblThroneInfo;
    public UIToggle tabKingList;
    public UILabel lblKingList;
    public UIToggle tabThroneHelp;
    public UILabel lblThroneHelp;

    public ThroneInfoContent info;
    public KingListContent kings;
    public ThroneHelpContent help;

    public void Awake()
    {
        
        lblThroneInfo.text = SELSAVIO.I18N.I18n.T("dialogs.throneinfo.title");
        lblKingList.text = SELSAVIO.I18N.I18n.T("dialogs.throne.tab.kinglist");
        lblThroneHelp.text = SELSAVIO.I18N.I18n.T("common.guide");
        
    }

    public void OnSelectThroneInfo()
    {
        info.gameObject.SetActive(true);
        kings.gameObject.SetActive(false);
        help.gameObject.SetActive(false);
        // The Actions are invoked without a null check, so they must be subscribed before any tab
        // is selected; ThroneInfoMediator does this in OnCreate.
        OnClickThroneHandler();
    }

    public void OnSelectKingList()
    {
        info.gameObject.SetActive(false);
        kings.gameObject.SetActive(true);
        help.gameObject.SetActive(false);
        OnClickKingsHandler();
    }

    public void OnSelectThroneHelp()
    {
        info.gameObject.SetActive(false);
        kings.gameObject.SetActive(false);
        help.gameObject.SetActive(true);
        OnClickThroneHelpHandler();
    }
}
