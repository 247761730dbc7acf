/// <summary>
/// Resource types, numbered as the cost types are (CostConstants: food 1, wood 2, stone 3, ore 4).
/// ANY stands for whichever resource building is found first.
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
