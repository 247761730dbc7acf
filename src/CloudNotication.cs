using System;

/// <summary>
/// Asks the cloud cover to close over the current scene; the callback runs once it is hidden.
/// </summary>
public class CloudNotication : Notification
{
    public Action callback;

    public CloudNotication(string name, Action callback) : base(name)
    {
        this.callback = callback;
    }
}
