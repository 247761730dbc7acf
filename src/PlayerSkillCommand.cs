using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// The player's skill points come with the player (PlayerProxy.Seed at login): nothing more to load.
/// </summary>
public class PlayerSkillCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----PlayerSkillCommand----");
        SendNotification(new DefaultNotication("gdsAllianceResearchNotification"));//初始化军团研究
    }
}
