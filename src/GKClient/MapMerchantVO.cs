namespace GKClient
{
    /// <summary>
    /// A travelling merchant's station on the map: whether it trades, and how far from it
    /// (buyRadius cells) players may buy.
    /// </summary>
    public class MapMerchantVO
    {
        public MapMerchantStatus status;
        public int buyRadius;
    }
}
