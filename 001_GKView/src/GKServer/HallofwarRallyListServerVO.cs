namespace GKServer
{
    /// <summary>
    /// Reply to 16050, the alliance's rallies; AllianceProxy takes it whole.
    /// </summary>
    public class HallofwarRallyListServerVO
    {
    }
}
