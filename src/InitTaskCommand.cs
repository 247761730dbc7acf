using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// Loads the player's main quests into TaskProxy.
/// </summary>
public class InitTaskCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----InitTaskCommand----");
        NetProxy.Instance.OnGetTaskList(() =>
        {
            SendNotification(new DefaultNotication("initAllianceTaskNotification"));//初始化军团任务
        });
    }
}
