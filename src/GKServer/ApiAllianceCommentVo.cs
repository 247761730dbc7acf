namespace GKServer
{
    /// <summary>
    /// Reply to 16040 and 16041, a page of the alliance's comments; CityProxy takes it whole.
    /// </summary>
    public class ApiAllianceCommentVo
    {
    }
}
