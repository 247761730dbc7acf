/*
 * Seeds item definitions through ItemProxy, then sends playerItemNotification so that player items
 * load after the definitions exist.
 */
using SELSAVIO.MVC;
using GKClient;

public class GdsItemCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----InitGdsItemCommand----");
        ItemProxy.Instance.SeedGdsItems();  
        SendNotification(new DefaultNotication("playerItemNotification"));//加载PlayerItem
    }
}
