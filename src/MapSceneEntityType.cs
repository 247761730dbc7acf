/// <summary>
/// 地图实体类型 that NetProxy.FindEntityCell looks for.
/// </summary>
public enum MapSceneEntityType
{
    MONSTER = MapTypeConstants.MONSTER,
    CAMP = 11,
}
