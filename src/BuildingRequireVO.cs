using System.Collections.Generic;

/// <summary>
/// What a building level needs before it can be built: buildings maps each required building type
/// (a BuildingConstants value) to the lowest level one of them must have.
/// </summary>
public class BuildingRequireVO
{
    public Dictionary<int, int> buildings = new Dictionary<int, int>();
}
