/*
 * Connects the dragon travel view to DragonProxy. On registration it subscribes to the view's
 * click handler, and on creation it titles the window and renders the proxy's current dragon. Each
 * "update_dragon_status" notification re-renders the view. A click claims pending rewards, starts
 * a trip, or asks before ending a trip early, depending on the dragon's state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SELSAVIO;
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using GKClient;
using GKServer;

public class DragonTravalConfirmMediator : GKContentMediator
{

  public new const string NAME = "DragonTravalConfirmMediator";

  public DragonTravalConfirmMediator(object viewComponent)
    : base(DragonTravalConfirmMediator.NAME, viewComponent)
  {
  }

  public DragonTravalConfirm DragonTravalConfirm
  {
    get
    {
      return ViewComponent as DragonTravalConfirm;
    }
  }

  public override void OnRegister()
  {
    // Paired with the removal in OnRemove, so the handler stops firing once the mediator is
    // removed.
    this.DragonTravalConfirm.ClickHandler += ClickHandler;
    base.OnRegister();
  }

  public override void OnRemove()
  {
    this.DragonTravalConfirm.ClickHandler -= ClickHandler;
    base.OnRemove();
  }

  void ClickHandler(DragonVO dragon)
  {
    // Three cases: an idle dragon with a pending reward claims it, any other idle dragon starts
    // travelling, and a travelling dragon gets a confirmation first.
    if (dragon.IsIdle)
    {
      if (dragon.TravalRewardStatus == DragonTravalRewardStatus.PENDING)
      {
        DragonProxy.Instance.ClaimTravalReward(dragon, delegate(ApiReceiveRewardsVO rewards)
        {
          // The reply arrives later, when the view may already be gone, so it is checked before
          // the fly effect and the close.
          if (DragonTravalConfirm != null && DragonTravalConfirm.gameObject != null)
          {

            Dictionary<string, int> changeRewards = GameRewardsProxy.Instance.GetChangeRewards(rewards);
            this.SendNotification(new OpenRewardsEffectNotication(DragonTravalConfirm.GetFlyPos(), rewards, changeRewards));
            DragonTravalConfirm.window.CloseWindow();
          }
        });
      } else {
        DragonProxy.Instance.Traval(dragon);
      }
    } else {
      // FinishTraval runs only from the OK callback; the cancel callback does nothing.
      GKAlert.Show(I18n.T("confirm.notice.dragontraval.cancel"), I18n.T("common.notice"), ALERT_LEVEL.NOTICE, ButtonFlag.RIGHT, I18n.T("common.ok"),
                   () => {
                     DragonProxy.Instance.FinishTraval(dragon);
                   },
                   () => {
                   },
                   I18n.T("common.cancel"), NGUIText.Alignment.Center
                 );
    }
  }

  protected override void OnCreate(System.Object data)
  {
    this.SetTitle(I18n.T("common.travaldragon"));
    this.DragonTravalConfirm.SetData(DragonProxy.Instance.Dragon);
  }

  public override IDictionary<string, System.Action<SELSAVIO.MVC.INotification>> ListNotificationInterests()
  {
    Dictionary<string, System.Action<SELSAVIO.MVC.INotification>> notiDic = new Dictionary<string, System.Action<SELSAVIO.MVC.INotification>>();
    notiDic.Add("update_dragon_status", UpdateData);
    return notiDic;
  }

  void UpdateData(SELSAVIO.MVC.INotification noti)
  {
    // Re-reads the proxy's current dragon instead of using the notification's content.
    this.DragonTravalConfirm.SetData(DragonProxy.Instance.Dragon);
  }
}
