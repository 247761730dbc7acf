using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// Loads the packs on sale into PaymentProxy.
/// </summary>
public class InitIaplistCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----InitIaplistCommand----");
        NetProxy.Instance.OnIapList(() =>
        {
            SendNotification(new DefaultNotication("gdsSkillNotification"));//初始化Skill（GdsSkill）
        });
    }
}
