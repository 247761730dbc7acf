namespace GKServer
{
    /// <summary>
    /// Reply to 13601, the packs on sale; PaymentProxy takes it whole.
    /// </summary>
    public class IapListServerVO
    {
    }
}
