using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// ResearchProxy reads the research table straight from GDSManager, which GDSCommand has loaded:
/// nothing to seed before the player's researches.
/// </summary>
public class GdsResearchCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----GdsResearchCommand----");
        SendNotification(new DefaultNotication("initResearchNotification"));//初始化研究
    }
}
