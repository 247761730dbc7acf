/// <summary>
/// 地图资源地块 that NetProxy.FindEntityCell looks for; the same numbers as MapTypeConstants.
/// </summary>
public enum MapTileType
{
    FARM = MapTypeConstants.FOOD,
    FOREST = MapTypeConstants.WOOD,
    QUARRY = MapTypeConstants.STONE,
    ORE = MapTypeConstants.ORE,
    GOLD = MapTypeConstants.GOLD,
}
