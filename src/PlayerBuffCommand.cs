using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// Loads the player's running buffs into BuffProxy, which reads their definitions.
/// </summary>
public class PlayerBuffCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----PlayerBuffCommand----");
        NetProxy.Instance.OnGetPlayerBuffs(() =>
        {
            SendNotification(new DefaultNotication("initStoreNotification"));//初始化商店
        });
    }
}
