using System.Collections.Generic;

/// <summary>
/// The cross-kingdom event: whether it is on, the kingdoms in it, and when it shows and runs
/// (server seconds).
/// </summary>
public class kvkCrossDataVO
{
    public int is_open;
    public List<int> cross_world_list = new List<int>();
    public int show_time;
    public int show_end_time;
    public int start_time;
    public int end_time;
}
