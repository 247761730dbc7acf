/// <summary>
/// Tells that a building changed.
/// </summary>
public class UpdateBuildingNotication : Notification
{
    public const string NAME = "UpdateBuildingNotication";
    public BuildingVO BuildingVO;

    public UpdateBuildingNotication(BuildingVO buildingVO) : base(NAME)
    {
        this.BuildingVO = buildingVO;
    }
}
