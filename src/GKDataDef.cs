/// <summary>
/// Map point kinds that a player cannot place on; their values are the MapTypeConstants of the
/// cells that hold them.
/// </summary>
public class GKDataDef
{
    public enum MAP_CANTIMPORT_FIXED_POINT
    {
        KING_CASTLE = MapTypeConstants.THRONE,
        ALLIANCE = MapTypeConstants.ALLIANCE_BUILDING,
    }
}
