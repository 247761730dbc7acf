namespace GKServer
{
    /// <summary>
    /// Reply to 16022, an application accepted or refused; the caller takes it whole.
    /// </summary>
    public class AllianceApplyReplyResponseVO
    {
    }
}
