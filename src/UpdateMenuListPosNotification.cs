using UnityEngine;

/// <summary>
/// Asks the current menu list to follow obj to pos.
/// </summary>
public class UpdateMenuListPosNotification : Notification
{
    public const string NAME = "UpdateMenuListPosNotification";
    public Vector3 pos;
    public object obj;

    public UpdateMenuListPosNotification(Vector3 pos, object obj) : base(NAME)
    {
        this.pos = pos;
        this.obj = obj;
    }
}
