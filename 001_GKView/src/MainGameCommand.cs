using GK.MVC;
using GKClient;

/// <summary>
/// Last loading step: every command before it has loaded its data, so the game is in. The loading
/// bar fills at this step (StartUpMediator) and its end sets InitDone, which the main scene waits for.
/// </summary>
public class MainGameCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----MainGameCommand---- loaded in " + Settings.Instance.timeWatch.ElapsedMilliseconds + " ms");
    }
}
