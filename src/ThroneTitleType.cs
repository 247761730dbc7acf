/// <summary>
/// 王座头衔; titles run 1 to 17 (PlayerProxy.HaveTitle), and a city state of 6 + title shows it.
/// </summary>
public enum ThroneTitleType
{
    NONE = 0,
}
