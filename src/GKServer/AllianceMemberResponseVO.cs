namespace GKServer
{
    /// <summary>
    /// Reply to 16010, the alliance's members; the caller takes it whole.
    /// </summary>
    public class AllianceMemberResponseVO
    {
    }
}
