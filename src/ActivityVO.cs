/// <summary>
/// An event in the activity list: its id and its kind (event_type).
/// </summary>
public class ActivityVO
{
    public int id;
    public int event_type;
}
