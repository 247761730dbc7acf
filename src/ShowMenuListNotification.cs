using GKView;
using UnityEngine;

/// <summary>
/// Asks the current menu list to show its items at pos for obj.
/// </summary>
public class ShowMenuListNotification : Notification
{
    public const string NAME = "ShowMenuListNotification";
    public MenuListItemVO itemVO;
    public Vector3 pos;
    public object obj;

    public ShowMenuListNotification(MenuListItemVO itemVO, Vector3 pos, object obj) : base(NAME)
    {
        this.itemVO = itemVO;
        this.pos = pos;
        this.obj = obj;
    }
}
