namespace GKServer
{
    /// <summary>
    /// Reply to 16130, one page of the alliance's war history; the caller takes it whole.
    /// </summary>
    public class AllianceWarHistoryListVO
    {
    }
}
