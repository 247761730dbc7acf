using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// Hospital data is loaded when the hospital opens, to save memory: nothing to load in this step.
/// </summary>
public class InitHospitalCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----InitHospitalCommand----");
        SendNotification(new DefaultNotication("initTaskNotification"));//初始化任务
    }
}
