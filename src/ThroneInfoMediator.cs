/*
 * Drives the three throne tabs through ThroneBattleProxy. OnCreate subscribes to the view's tab
 * Actions and then opens the info tab, which triggers the first fetch. Each fetch callback redraws
 * its panel with the throne for GKGameVO.CurrentKid. An update_map_data notification refetches
 * whichever of the info and king panels is currently active.
 */
using System;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;
using GKClient;

public class ThroneInfoMediator : GKContentMediator
{
    public new const string NAME = "ThroneInfoMediator";

    public ThroneInfoMediator(object viewComponent) : base(ThroneInfoMediator.NAME, viewComponent) { }

    public ThroneInfo ThroneInfo
    {
        get
        {
            return ViewComponent as ThroneInfo;
        }
    }

    protected override void OnCreate(object data)
    {
        SetTitle(SELSAVIO.I18N.I18n.T("dialogs.throneinfo.title"));

        ThroneInfo.OnClickThroneHandler += OnClickThroneHandler;
        ThroneInfo.OnClickKingsHandler += OnClickKingsHandler;
        ThroneInfo.OnClickThroneHelpHandler += OnClickThroneHelpHandler;

        ThroneInfo.OnSelectThroneInfo();
    }

    public override IDictionary<string, Action<INotification>> ListNotificationInterests()
    {
        var interests = new Dictionary<string, Action<INotification>>();
        interests.Add("update_map_data", UpdateInfo);
        return interests;
    }

    void UpdateInfo(INotification noti)
    {
        // activeInHierarchy limits the refresh to the panel on screen; the help tab has no fetched
        // data to refresh.
        if (ThroneInfo != null && ThroneInfo.info != null && ThroneInfo.info.gameObject.activeInHierarchy)
        {
            OnClickThroneHandler();
        }
        if (ThroneInfo != null && ThroneInfo.kings != null && ThroneInfo.kings.gameObject.activeInHierarchy)
        {
            OnClickKingsHandler();
        }
    }

    private void OnClickThroneHandler()
    {
        ThroneBattleProxy.Instance.GetThroneInfo(delegate
        {
            // The view may be gone by the time the response arrives.
            if (ThroneInfo != null)
                ThroneInfo.info.SetData(ThroneBattleProxy.Instance.GetThroneInfoByKid(GKGameVO.CurrentKid));
        });
    }

    private void OnClickKingsHandler()
    {
        NetIndicatorVO indicatorVO = null;
        // Only the first king-list load shows an indicator over the list; later reloads pass null
        // and update silently.
        if (!ThroneInfo.kings.isInit)
        {
            indicatorVO = new NetIndicatorVO
            {
                Mask = false,
                trigger = ThroneInfo.kings.listView.gameObject,
                POS = INDICATOR_POS.LIST,
            };
        }
        ThroneBattleProxy.Instance.GetKingList(delegate
        {
            if (ThroneInfo != null)
                ThroneInfo.kings.SetData(ThroneBattleProxy.Instance.GetThroneInfoByKid(GKGameVO.CurrentKid));
        }, indicatorVO);
    }

    private void OnClickThroneHelpHandler()
    {
        // The help text is a fixed localized string, so no request is made.
        ThroneInfo.help.SetContent(SELSAVIO.I18N.I18n.T("thronecontest.help.content"));
    }
}
