/*
 * Connects the garrison screen to the network layer. On creation it initialises the view and
 * requests the reinforcement list, showing a loading indicator over the list panel. Recall events
 * from the view become march-callback requests. Three notifications then update the view: a full
 * list, a single recalled job, or a request to fetch again.
 */
using System;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;

//驻防界面
public class EmbassyViewMediator : GKContentMediator
{
    public const String NAME = "EmbassyViewMediator";

    public EmbassyViewMediator(Object viewComponent) : base(NAME, viewComponent)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        // Subscribing here and unsubscribing in OnRemove keeps the view from calling a removed
        // mediator.
        EmbassyView.OnRecallAllHandle += OnRecallReinForce;
    }

    public override void OnRemove()
    {
        base.OnRemove();
        EmbassyView.OnRecallAllHandle -= OnRecallReinForce;
    }

    protected override void OnCreate(object data)
    {
        EmbassyView.initData();
        RequestGetReinforceList();
    }

    //召回派兵
    private void OnRecallReinForce(Int64 JobID)
    {
        // The callback is empty, and the view only changes when a RECALL_PLAYER_REINFORCE or list
        // notification arrives.
        NetProxy.Instance.OnMarchCallBack(new GKClient.Worker() { id = JobID }, 0, 0, 0, () =>
        {
        });
    }

    //拉取驻防数据
    private void RequestGetReinforceList()
    {
        NetIndicatorManager.Instance.ShowIndicator(13033, new NetIndicatorVO() { POS = INDICATOR_POS.LIST, Mask = true, trigger = EmbassyView.scrollView.panel.gameObject });
        NetProxy.Instance.RequestGetReinforceList();
    }

    //更新界面 发起的集结召回
    private void UpdateList(INotification noti)
    {
        // Expects an EmbassyNotification carrying the full list, which replaces the view's list.
        EmbassyNotification _vo = noti as EmbassyNotification;
        EmbassyView.UpdateData(_vo.reinforceList);
    }

    //通知界面召回的回调
    private void RemoveReinforce(INotification noti)
    {
        EmbassyNotification _vo = noti as EmbassyNotification;
        this.EmbassyView.RemoveReinforce(_vo.JobID);
    }

    //请求驻兵数据
    private void RequestData(INotification noti)
    {
        RequestGetReinforceList();
    }

    public override IDictionary<string, Action<INotification>> ListNotificationInterests()
    {
        Dictionary<string, Action<INotification>> notices = new Dictionary<string, Action<INotification>>();
        notices.Add("UPDATE_REINFORCE_LIST", UpdateList);
        notices.Add("RECALL_PLAYER_REINFORCE", RemoveReinforce);
        notices.Add("REQUEST_REINFORCE_LIST", RequestData);
        return notices;
    }

    public EmbassyView EmbassyView
    {
        get
        {
            return ViewComponent as EmbassyView;
        }
    }
}
