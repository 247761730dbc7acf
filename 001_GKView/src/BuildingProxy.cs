using GK.MVC;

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
    /// The sum of the property's effect over every building of the type, each at its level (the
    /// embassy's reinforce capacity, ...).
    /// </summary>
    public float GetBuildingsEffects(int buildingType, PropertyConstants property)
    {
        float total = 0;
        foreach (BuildingVO building in CityProxy.Instance.City.FindBuildingsByType(buildingType))
        {
            total += building.GetEffect(property);
        }
        return total;
    }
}
