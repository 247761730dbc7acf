using GK.MVC;
using GKClient;

/// <summary>
/// The top-up store's packs are asked for by InitIaplistCommand: nothing to load in this step.
/// </summary>
public class InitPurchaseCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----InitPurchaseCommand----");
        SendNotification(new DefaultNotication("initIapListNotification"));//卖装备页面需求数据
    }
}
