namespace GKServer
{
    /// <summary>
    /// Reply to 16020, the applications to the alliance; the caller takes it whole.
    /// </summary>
    public class AllianceApplyResponseVO
    {
    }
}
