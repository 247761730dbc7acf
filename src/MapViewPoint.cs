/// <summary>
/// A fog tower's view point on the map and the seconds it still lasts.
/// </summary>
public class MapViewPoint
{
    public int x;
    public int y;
    public int left_time;
}
