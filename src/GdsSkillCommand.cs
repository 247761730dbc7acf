using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// No screen reads the skill table: nothing to seed in this step.
/// </summary>
public class GdsSkillCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----GdsSkillCommand----");
        SendNotification(new DefaultNotication("playerSkillNotification"));//初始化Skill (PlayerSkill)
    }
}
