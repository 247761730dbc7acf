using System.Collections.Generic;

/// <summary>
/// A throne title held by a player, its buffs (property id and percent) and the seconds left.
/// </summary>
public class ThroneTitleVO
{
    public ThroneTitleType titleType;
    public long playerId;
    public string playerName;
    public Dictionary<int, int> buff;
    public int LeftTime;
}
