using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// Sets the platform's billing up; the top-up store's packs are asked for by InitIaplistCommand.
/// </summary>
public class InitPurchaseCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----InitPurchaseCommand----");
        GKPlatform.Instance.InitIAPForLogic();
        SendNotification(new DefaultNotication("initIapListNotification"));//卖装备页面需求数据
    }
}
