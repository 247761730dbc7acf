using System;

using GK.MVC;
using GKClient;

public class GdsAllianceResearchCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----InitGdsAllianceResearchCommand----");
        // Errors are swallowed so the loading chain always goes on to the next step.
        try
        {
            AllianceResearchProxy.Instance.SeedGdsResearchs();
        }
        catch (Exception)
        {
        }
        SendNotification(new DefaultNotication("gdsResearchNotification"));//Next:Load resource:GdsResearch(gds)→InitResearchCommand

    }
}
