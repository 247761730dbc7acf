/*
 * Connects the dragon seven-day login dialog to the dragon and payment proxies. On creation it
 * masks the dialog with a network indicator and requests the gift data. The view is redrawn
 * whenever an update_dragon_gift notification arrives, and a completed purchase triggers a new
 * request. Claims and purchases come in through the view's handlers, which are subscribed in
 * OnRegister and removed in OnRemove. A successful claim plays the reward effect and then fetches
 * the gift data again.
 */
using System;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;
using UnityEngine;
using GKServer;
using GKClient;

public class DragonSevenDaysLoginViewMediator : GKContentMediator
{
    public new const string NAME = "DragonSevenDaysLoginViewMediator";

    public DragonSevenDaysLoginViewMediator(object viewComponent) : base(DragonSevenDaysLoginViewMediator.NAME, viewComponent)
	{
	}

    public DragonSevenDaysLoginView View
    {
        get
        {
            return ViewComponent as DragonSevenDaysLoginView;
        }
    }

	public override void OnRegister()
	{
		base.OnRegister();
		View.OnBuyDragonRewardHandler += OnBuyDragonReward;
		View.OnClaimHandler += OnClaim;
	}

	public override void OnRemove()
	{
		View.OnBuyDragonRewardHandler -= OnBuyDragonReward;
		View.OnClaimHandler -= OnClaim;
		base.OnRemove();
	}

	protected override void OnCreate(object data)
	{

		SetTitle(SELSAVIO.I18N.I18n.T("dialog.dragonsevendaylogin.title"));

        NetIndicatorVO indicatorVO = new NetIndicatorVO
        {
            Mask = true,
            trigger = View.gameObject,
            POS = INDICATOR_POS.DIALOG,
            mutexArray = new GameObject[]{
                    View.btnClaim.gameObject
            },
        };

        NetIndicatorManager.Instance.ShowIndicator(13410, indicatorVO);

        DragonProxy.Instance.GetDragonGift();
	}

	public override IDictionary<string, Action<INotification>> ListNotificationInterests()
	{
        var interests = new Dictionary<string, Action<INotification>>();
        interests.Add("update_dragon_gift", delegate(INotification noti)
        {
            if(View != null){
                View.UpdateData(DragonProxy.Instance.DragonGift);
            }
        });

        interests.Add("PURCHASE_COMPLETE", delegate(INotification noti)
        {
            if(View != null){
                DragonProxy.Instance.GetDragonGift();
            }
        });

		return interests;

	}

    private void OnBuyDragonReward(string product_id, int iap_id, GKClient.IapVO iapVO)
    {
        // Buying is handed straight to PaymentProxy; this mediator sees the result only through
        // the PURCHASE_COMPLETE notification.
        PaymentProxy.Instance.BuyProductID(product_id, iap_id, iapVO);
    }

    private void OnClaim(int Day)
    {
        DragonProxy.Instance.OnClaimDragonSevenDaysItem(Day, delegate(ApiReceiveRewardsVO rewards)
        {
            // The dialog can close while the claim request is pending, so the callback returns
            // early once the view is gone.
            if (View == null || View.gameObject == null)
                return;

            // The fly effect starts at the view's GetFlyPos. The gift data is then requested again
            // rather than patched locally.
            var changeRewards = GameRewardsProxy.Instance.GetChangeRewards(rewards);
            SendNotification(new OpenRewardsEffectNotication(View.GetFlyPos(), rewards, changeRewards));

            DragonProxy.Instance.GetDragonGift();
        }, new NetIndicatorVO
        {
            trigger = View.btnClaim.gameObject,
            POS = INDICATOR_POS.BUTTON,
        });
    }


}
