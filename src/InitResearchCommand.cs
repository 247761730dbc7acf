/*
 * Requests the research list from NetProxy and, when its callback runs, sends
 * initHospitalNotification, so hospital setup starts only afterwards.
 */
using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// Loads the player's researches into ResearchProxy.
/// </summary>
public class InitResearchCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----InitResearchCommand----");
        NetProxy.Instance.OnGetResearchList(() =>
        {
            SendNotification(new DefaultNotication("initHospitalNotification"));//初始化医院
        });
    }
}
