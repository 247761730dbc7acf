/*
 * Handles restart_game by delegating to NetRTS.RestartGame and ignores names other than the two
 * listed. For reconnect_game, it sends the reconnect protocol and, when the player is not in the
 * city, clears cached map data and requests force_refresh_map.
 */
using SELSAVIO;
using SELSAVIO.MVC;
using SELSAVIO.I18N;

public class RecoveryCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        switch (notification.Name)
        {
            case "restart_game":
                RestartGame();
                break;
            case "reconnect_game":
                ReConnectGame();
                break;
        }
    }

    private void RestartGame()
    {
		NetRTS.RestartGame ();
    }

    private void ReConnectGame()
    {
        NetProxy.Instance.SendReconnectProtocol();

        if (!SceneProxy.Instance.inCity ())
        {
            MapProxy.Instance.MapVO.Clear();

            SendNotification(new DefaultNotication("force_refresh_map"));
        }
    }
}
