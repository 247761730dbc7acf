namespace GKServer
{
    /// <summary>
    /// Reply to 13001: the player's city, its buildings and troops.
    /// </summary>
    public class CityInfoServerVO
    {
        public CityVO city;
    }
}
