namespace GKServer
{
    /// <summary>
    /// Reply to 16015, the leadership handed over; the caller takes it whole.
    /// </summary>
    public class AllianceTransferResponseVO
    {
    }
}
