/*
 * Requests the alliance's timed tasks from NetProxy and, when that call's callback runs, sends
 * initPersonalTaskNotification, so personal tasks start loading only afterwards.
 */
using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// Loads the alliance's timed quests into TaskProxy.
/// </summary>
public class InitAllianceTaskCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----InitAllianceTaskCommand----");
        NetProxy.Instance.InitTimeTaskList((int)TaskType.ALLIANCE, () =>
        {
            SendNotification(new DefaultNotication("initPersonalTaskNotification"));//初始化个人任务
        });
    }
}
