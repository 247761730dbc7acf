/// <summary>
/// Tells of the city's state, which the watch tower shows.
/// </summary>
public class CityStateNotification : Notification
{
    public CityStatesConstants cityState;

    public CityStateNotification(string name, CityStatesConstants cityState) : base(name)
    {
        this.cityState = cityState;
    }
}
