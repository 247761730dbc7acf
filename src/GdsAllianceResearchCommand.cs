using System;

using SELSAVIO.MVC;
using GKClient;

public class GdsAllianceResearchCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----InitGdsAllianceResearchCommand----");
        // A failed seed is logged and stops the loading here, with no partial research data.
        try
        {
            AllianceResearchProxy.Instance.SeedGdsResearchs();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogException(e);
            return;
        }
        SendNotification(new DefaultNotication("gdsResearchNotification"));//Next:Load resource:GdsResearch(gds)→InitResearchCommand

    }
}
