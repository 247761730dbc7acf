/// <summary>
/// 资源类型; the first element of a {type, amount} resource pair (food 1, wood 2, stone 3, ore 4,
/// as NetProxy.gerResourceRewards writes them).
/// </summary>
public enum ResourceConstants
{
    ANY = 0,
    FOOD = 1,
    WOOD = 2,
    STONE = 3,
    ORE = 4,
    GOLD = 5,
    SLIVER = 6,
}
