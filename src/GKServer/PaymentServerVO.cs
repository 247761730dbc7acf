namespace GKServer
{
    /// <summary>
    /// Reply to 13602 and 13603, a payment delivered: the pack bought, with what it gave.
    /// </summary>
    public class PaymentServerVO : ItemServerVO
    {
        public IapGDS iap_gds;
    }
}
