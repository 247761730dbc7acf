using GKClient;

/// <summary>
/// Tells of a change in one worker (a building, training or march queue).
/// </summary>
public class WorkerNotication : Notification
{
    public Worker worker;

    public WorkerNotication(string name, Worker worker) : base(name)
    {
        this.worker = worker;
    }
}
