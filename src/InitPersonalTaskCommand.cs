using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// Loads the player's own timed quests into TaskProxy.
/// </summary>
public class InitPersonalTaskCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----InitPersonalTaskCommand----");
        NetProxy.Instance.InitTimeTaskList((int)TaskType.USER, () =>
        {
            SendNotification(new DefaultNotication("initVipTaskNotification"));//初始化Vip任务
        });
    }
}
