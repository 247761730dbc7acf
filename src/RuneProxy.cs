using SELSAVIO.MVC;

/// <summary>
/// The rune group the player has made active, and the bonus it gives.
/// </summary>
public class RuneProxy : Proxy
{
    public new const string NAME = "RuneProxy";

    public RuneProxy() : base(NAME, null)
    {
    }

    public static RuneProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as RuneProxy; }
    }

    /// <summary>
    /// Puts the active rune group's bonus on the player's properties.
    /// </summary>
    public void AddEffect()
    {
        int group = PlayerProxy.Instance.playerVO.activeRuneID;
        PropertyProxy.Instance.addUpdateEffect(group, 1, PropertySourceConstants.RUNE);
    }
}
