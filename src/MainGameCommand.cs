using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// Last loading step: every command before it has loaded its data, so the game is in. The loading
/// bar fills at this step (StartUpMediator) and its end sets InitDone, which the main scene waits
/// for. From now on a change of the buildings or of the player's resources checks which buildings
/// can be upgraded.
/// </summary>
public class MainGameCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----MainGameCommand---- loaded in " + Settings.Instance.timeWatch.ElapsedMilliseconds + " ms");
        Facade.RegisterCommand(UpdateBuildingNotication.NAME, () => new CheckUpgradeCommand());
        Facade.RegisterCommand("resource_change", () => new CheckUpgradeCommand());
    }
}
