using SELSAVIO.MVC;

/// <summary>
/// What the city's buildings give: a building type's effect on a property, over all its
/// buildings.
/// </summary>
public class BuildingProxy : Proxy
{
    public new const string NAME = "BuildingProxy";

    public BuildingProxy() : base(NAME, null)
    {
    }

    public static BuildingProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as BuildingProxy; }
    }

    /// <summary>
    /// The building table's EFFECT value for the property, times the level, summed over every
    /// building of the type (the embassy's reinforce capacity, ...).
    /// </summary>
    public float GetBuildingsEffects(int buildingType, PropertyConstants property)
    {
        BuildingGDS gds = GDSManager.Instance.GetBuildingGDS(buildingType);
        if (gds == null || string.IsNullOrEmpty(gds.EFFECT))
        {
            return 0;
        }
        float perLevel = 0;
        foreach (float[] effect in JsonUtil.ToObject<float[][]>(gds.EFFECT))
        {
            if ((int)effect[0] == (int)property)
            {
                perLevel += effect[1];
            }
        }
        float total = 0;
        foreach (BuildingVO building in CityProxy.Instance.City.FindBuildingsByType(buildingType))
        {
            total += perLevel * building.level;
        }
        return total;
    }
}
