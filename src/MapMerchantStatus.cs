/// <summary>
/// 地图商人状态.
/// </summary>
public enum MapMerchantStatus
{
    PREPARE = 0,
    OPEN = 1,
    CLOSE = 2,
}
