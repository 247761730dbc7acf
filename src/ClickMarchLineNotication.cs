using GKClient;

/// <summary>
/// Asks the map to focus the march line of a march worker.
/// </summary>
public class ClickMarchLineNotication : Notification
{
    public const string NAME = "ClickMarchLineNotication";
    public Worker worker;

    public ClickMarchLineNotication(Worker worker) : base(NAME)
    {
        this.worker = worker;
    }
}
