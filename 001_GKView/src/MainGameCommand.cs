using GK.MVC;
using GKClient;

/// <summary>
/// Last loading step: every command before it has loaded its data, so the game is in. The main
/// scene waits for InitDone before it shows.
/// </summary>
public class MainGameCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----MainGameCommand---- loaded in " + Settings.Instance.timeWatch.ElapsedMilliseconds + " ms");
        Settings.InitDone = true;
    }
}
