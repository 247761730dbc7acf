using SELSAVIO.MVC;

/// <summary>
/// The tutorial step running now (0 for none); a window that takes the screen stops it. Registered
/// as "Tutorial".
/// </summary>
public class TutorialProxy : Proxy
{
    public new const string NAME = "Tutorial";

    public int currentTask;

    public TutorialProxy() : base(NAME, null)
    {
    }

    public void StopCurrentTask()
    {
        currentTask = 0;
    }
}
