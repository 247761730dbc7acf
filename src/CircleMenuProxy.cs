using SELSAVIO.MVC;

/// <summary>
/// The round menu over a building or map cell; the scene's mediator owns the menu itself.
/// </summary>
public class CircleMenuProxy : Proxy
{
    public new const string NAME = "CircleMenuProxy";

    public CircleMenuProxy() : base(NAME, null)
    {
    }

    public static CircleMenuProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as CircleMenuProxy; }
    }

    public void HideMenu()
    {
        SendNotification(new DefaultNotication("hideMenuListNotification"));
    }
}
