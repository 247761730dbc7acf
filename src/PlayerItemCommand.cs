using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// Loads the items the player owns into ItemProxy, which looks each up in the item definitions.
/// </summary>
public class PlayerItemCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        GKLog.Printf("----PlayerItemCommand----");
        NetProxy.Instance.OnGetPlayerItems(() =>
        {
            SendNotification(new DefaultNotication("gdsBuffNotification"));//加载GdsBuff
        });
    }
}
