using System.Collections.Generic;

/// <summary>
/// Tells which buildings can (active) or can no longer be upgraded.
/// </summary>
public class CheckBuildingUpgradeNotification : Notification
{
    public const string NAME = "CheckBuildingUpgradeNotification";
    public List<long> buildingIds;
    public bool active;

    public CheckBuildingUpgradeNotification(List<long> buildingIds, bool active) : base(NAME)
    {
        this.buildingIds = buildingIds;
        this.active = active;
    }
}
