/*
 * Seeds buff definitions through BuffProxy, then sends playerBuffNotification so that player buffs
 * load after the definitions exist.
 */
using SELSAVIO.MVC;
using GKClient;

public class GdsBuffCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----InitGdsBuffCommand----");
        BuffProxy.Instance.SeedGdsBuffs();

        SendNotification(new DefaultNotication("playerBuffNotification"));//加载PlayerBuff
    }
}
