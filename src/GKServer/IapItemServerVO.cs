namespace GKServer
{
    /// <summary>
    /// A pack on sale in the reply to 13601: its row, how many the player bought and may still buy.
    /// </summary>
    public class IapItemServerVO
    {
        public IapGDS gds;
        public int buy_count;
        public int left_count;
    }
}
