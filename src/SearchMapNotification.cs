using System;

/// <summary>
/// Asks for the map at a cell (local coordinates in kingdom kid); without a name it goes to
/// the map command.
/// </summary>
public class SearchMapNotification : Notification
{
    public const string NAME = "mapCommand";
    public int localX;
    public int localY;
    public bool isShowMenu;
    public bool fromUI;
    public Action callback;
    public int kid;

    public SearchMapNotification(string name, int x, int y, bool isShowMenu, bool fromUI, Action callback = null, int kid = 0) : base(name)
    {
        this.localX = x;
        this.localY = y;
        this.isShowMenu = isShowMenu;
        this.fromUI = fromUI;
        this.callback = callback;
        this.kid = kid;
    }

    public SearchMapNotification(int x, int y, int kid, bool isShowMenu = false, bool fromUI = true) : base(NAME)
    {
        this.localX = x;
        this.localY = y;
        this.isShowMenu = isShowMenu;
        this.fromUI = fromUI;
        this.kid = kid;
    }
}
