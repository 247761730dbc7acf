using SELSAVIO.MVC;

/// <summary>
/// Which scene the player looks at (city or map), and the switch between them.
/// </summary>
public class SceneProxy : Proxy
{
    public new const string NAME = "SceneProxy";

    public SceneProxy() : base(NAME, null)
    {
    }

    public static SceneProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as SceneProxy; }
    }

    /// <summary>
    /// fromUI is true when the player pressed the scene button.
    /// </summary>
    public void ChangeScene(SceneState state, bool fromUI = false)
    {
        SendNotification(new SwitchSceneNotication(state, fromUI));
    }

    public bool inCity()
    {
        return MainGame.state == SceneState.CITY;
    }
}
