using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// Loads the VIP timed quests into TaskProxy; then the game can start.
/// </summary>
public class InitVipTaskCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----InitVipTaskCommand----");
        NetProxy.Instance.InitTimeTaskList((int)TaskType.VIP, () =>
        {
            SendNotification(new DefaultNotication("mainGameNotification"));//进入主游戏
        });
    }
}
