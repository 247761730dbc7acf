/// <summary>
/// Asks to switch to the city, map or world scene.
/// </summary>
public class SwitchSceneNotication : Notification
{
    public const string NAME = "SwitchSceneNotication";
    public SceneState currentState;
    public bool fromUI;

    public SwitchSceneNotication(SceneState currentState, bool fromUI = false) : base(NAME)
    {
        this.currentState = currentState;
        this.fromUI = fromUI;
    }
}
