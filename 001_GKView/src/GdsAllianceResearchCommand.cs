using System;

using GK.MVC;
using GKClient;

public class GdsAllianceResearchCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----InitGdsAllianceResearchCommand----");
        AllianceResearchProxy.Instance.SeedGdsResearchs();
        SendNotification(new DefaultNotication("gdsResearchNotification"));//Next:Load resource:GdsResearch(gds)→InitResearchCommand

    }
}
