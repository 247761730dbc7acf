namespace GKServer
{
    /// <summary>
    /// Reply to 16024, an application withdrawn; the caller takes it whole.
    /// </summary>
    public class CancelAllianceAppliedResponseVO
    {
    }
}
