/// <summary>
/// A buff the player has: the item (id) that gives it, its sub type (a BuffSubTypeConstants
/// value), whether it is on (status 1) and when it ends (server seconds).
/// </summary>
public class BuffVO
{
    public const int STATUS_ON = 1;

    public int id;
    public int subType;
    public int status;
    public int end_time;
}
