using SELSAVIO.MVC;

/// <summary>
/// The helper, who takes the player to the next thing to do for an idle worker; it opens once the
/// castle reaches its level.
/// </summary>
public class HelperProxy : Proxy
{
    public new const string NAME = "HelperProxy";

    public HelperProxy() : base(NAME, null)
    {
    }

    public static HelperProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as HelperProxy; }
    }

    /// <summary>
    /// The castle level at which the helper opens (helper_open_level in the game config).
    /// </summary>
    public static int GetOpenLevel()
    {
        return GameConfigGDS.helper_open_level;
    }

    /// <summary>
    /// type is a HelperConstants value. For an idle builder the way goes to the castle, whose
    /// level opens everything else.
    /// </summary>
    public void Goto(int type)
    {
        switch ((HelperConstants)type)
        {
            case HelperConstants.BUILDING:
                SendNotification(new GotoSlotNotication(CityProxy.Instance.City.getCastleBuilding().slot));
                break;
        }
    }
}
