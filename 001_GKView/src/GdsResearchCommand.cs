using GK.MVC;
using GKClient;

/// <summary>
/// Seeds research definitions before the player's researches, which look them up.
/// </summary>
public class GdsResearchCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----GdsResearchCommand----");
        ResearchProxy.Instance.SeedGdsResearchs();
        SendNotification(new DefaultNotication("initResearchNotification"));//初始化研究
    }
}
