/*
 * Connects the seven-day login view to the network proxy. If the dialog opens with a
 * SevenDaysViewVO, it is drawn at once. Otherwise the list is requested behind a dialog-wide
 * indicator and drawn when an UPDATE_SEVEN_DAY_LIST notification arrives. A claim sends the day to
 * the server; when the rewards come back, the reward effect plays and the day is marked claimed
 * locally.
 */
using System;
using System.Collections.Generic;
using SELSAVIO;
using UnityEngine;
using SELSAVIO.MVC;
using GKServer;
using GKClient;

public class SevenDaysLoginViewMediator : GKContentMediator
{
    public new const string NAME = "SevenDaysLoginViewMediator";

    public SevenDaysLoginViewMediator(object viewComponent) : base(SevenDaysLoginViewMediator.NAME, viewComponent)
    {
    }

    public SevenDaysLoginView View
    {
        get
        {
            return ViewComponent as SevenDaysLoginView;
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        View.OnClaimHandler += OnClaim;
    }

    public override void OnRemove()
    {
        base.OnRemove();
        View.OnClaimHandler -= OnClaim;
    }

    protected override void OnCreate(object data)
    {
        SetTitle(SELSAVIO.I18N.I18n.T("dialog.sevendaylogin.title"));
        if (data != null)
        {
            View.UpdateData(data as GKView.SevenDaysViewVO);
        }
        else
        {
            NetIndicatorVO indicator = new NetIndicatorVO
            {
                Mask = true,
                trigger = View.gameObject,
                POS = INDICATOR_POS.DIALOG,
                mutexArray = new GameObject[]{
                    View.btnClaim.gameObject
                },
            };

            NetProxy.Instance.OnGetSevenDaysList(indicator);
        }
    }

    private void OnClaim(int Day)
    {
        NetProxy.Instance.OnClaimSevenDaysItem(Day, delegate(ApiReceiveRewardsVO rewards)
        {
            // The claim response can arrive after the dialog has closed; in that case nothing is
            // drawn.
            if (null == this || null == this.View)
            {
                return;
            }
            var changeRewards = GameRewardsProxy.Instance.GetChangeRewards(rewards);
            this.SendNotification(new OpenRewardsEffectNotication(View.GetFlyPos(), rewards, changeRewards));
            // Claimed updates the VO locally, so no second list request follows a claim.
            View.Claimed();
        }, new NetIndicatorVO
        {
            trigger = View.btnClaim.gameObject,
            POS = INDICATOR_POS.BUTTON,
        });
    }

    public override IDictionary<string, Action<INotification>> ListNotificationInterests()
    {
        var interests = new Dictionary<string, Action<INotification>>();
        interests.Add("UPDATE_SEVEN_DAY_LIST", Update7Days);
        return interests;
    }

    private void Update7Days(INotification noti)
    {
        // The notification is expected to be a SevenDaysNotification that carries the new VO.
        SevenDaysNotification sevenDaysNotification = noti as SevenDaysNotification;

        View.UpdateData(sevenDaysNotification.sevenVO);
    }
}
