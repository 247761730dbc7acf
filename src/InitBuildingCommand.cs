using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// Loads the player's city with its buildings into CityProxy, then the kingdoms of the world map
/// (ServerProxy); item and buff data come next.
/// </summary>
public class InitBuildingCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----InitBuildingCommand----");
        NetProxy.Instance.OnGetCityInfo(() =>
        {
            NetProxy.Instance.OnGetServerList(() =>
            {
                SendNotification(new DefaultNotication("gdsItemNotification"));//加载GdsItem
            });
        });
    }
}
