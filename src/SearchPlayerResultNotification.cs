using System.Collections.Generic;

/// <summary>
/// Carries one page of a player search: the players, the total count, and whether it
/// follows earlier pages.
/// </summary>
public class SearchPlayerResultNotification : Notification
{
    public const string NAME = "SearchPlayerResultNotification";
    public List<PlayerVO> list;
    public int count;
    public bool append;

    public SearchPlayerResultNotification(List<PlayerVO> list, int count, bool append) : base(NAME)
    {
        this.list = list;
        this.count = count;
        this.append = append;
    }
}
