using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// The store's prices come from the store table, which GDSCommand has loaded: nothing to ask the server.
/// </summary>
public class InitStoreCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----InitStoreCommand----");
        SendNotification(new DefaultNotication("gdsPurchaseNotification"));//初始化充值商城
    }
}
