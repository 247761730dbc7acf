using SELSAVIO.MVC;

/// <summary>
/// The screen indicator shown while the game server's link is being made again. It is kept in
/// NetIndicatorManager under the id SCREEN_INDICATOR, which no request uses.
/// </summary>
public class SocketProxy : Proxy
{
    public new const string NAME = "SocketProxy";
    public const int SCREEN_INDICATOR = -999;

    public SocketProxy() : base(NAME, null)
    {
    }

    public static SocketProxy Instance
    {
        get
        {
            return Facade.Instance.RetrieveProxy(NAME) as SocketProxy;
        }
    }

    public void ShowScreenIndicator(bool mask)
    {
        NetIndicatorManager.Instance.ShowIndicator(SCREEN_INDICATOR, new NetIndicatorVO
        {
            POS = INDICATOR_POS.SCREEN,
            Mask = mask
        });
    }

    /// <summary>
    /// Back to the start: the indicator (the screen one unless another id is given) goes away.
    /// </summary>
    public void ReStartScreenIndicator(int cmd = SCREEN_INDICATOR)
    {
        NetIndicatorManager.Instance.HideIndicator(cmd);
    }
}
