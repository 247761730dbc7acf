using GK.MVC;
using GKClient;

/// <summary>
/// Loads the player's city with its buildings into CityProxy; item and buff data come next.
/// </summary>
public class InitBuildingCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----InitBuildingCommand----");
        NetProxy.Instance.OnGetCityInfo(() =>
        {
            SendNotification(new DefaultNotication("gdsItemNotification"));//加载GdsItem
        });
    }
}
