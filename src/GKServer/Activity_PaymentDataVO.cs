namespace GKServer
{
    /// <summary>
    /// Reply to the activity details request; info is the activity it belongs to, set by the caller.
    /// </summary>
    public class Activity_PaymentDataVO
    {
        public ActivityVO info;
    }
}
