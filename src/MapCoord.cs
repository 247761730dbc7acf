using System.Collections.Generic;

/// <summary>
/// A map cell's coordinates (x column, y row, offset "odd-r" as the hexes lie); two MapCoords
/// with the same x and y are equal.
/// </summary>
public class MapCoord
{
    public readonly int x;
    public readonly int y;

    public MapCoord() : this(0, 0)
    {
    }

    public MapCoord(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public SELSAVIO.Hex.Hex HexCoord
    {
        get { return SELSAVIO.Hex.OffsetCoord.Odd_rToCube(x, y); }
    }

    /// <summary>
    /// The number of hex steps from this cell to another.
    /// </summary>
    public int Distance(MapCoord other)
    {
        return HexCoord.Distance(other.HexCoord);
    }

    /// <summary>
    /// The cells at most radius steps from (x, y). A local shape (isLocal, as a
    /// line is drawn around it) keeps its coordinates as they come; world cells wrap around the
    /// map's edges (MapConstants.CYCLE_X, CYCLE_Y).
    /// </summary>
    public static List<MapCoord> GetCenterCoord(int x, int y, int radius, bool isLocal)
    {
        List<MapCoord> list = new List<MapCoord>();
        SELSAVIO.Hex.Hex center = SELSAVIO.Hex.OffsetCoord.Odd_rToCube(x, y);
        for (int dq = -radius; dq <= radius; dq++)
        {
            int from = System.Math.Max(-radius, -dq - radius);
            int to = System.Math.Min(radius, -dq + radius);
            for (int dr = from; dr <= to; dr++)
            {
                UnityEngine.Vector2 pos = SELSAVIO.Hex.OffsetCoord.CubeToOdd_r(center.q + dq, center.r + dr);
                int cx = (int)pos.x;
                int cy = (int)pos.y;
                if (!isLocal)
                {
                    cx = (cx % MapConstants.CYCLE_X + MapConstants.CYCLE_X) % MapConstants.CYCLE_X;
                    cy = (cy % MapConstants.CYCLE_Y + MapConstants.CYCLE_Y) % MapConstants.CYCLE_Y;
                }
                list.Add(new MapCoord(cx, cy));
            }
        }
        return list;
    }

    public override bool Equals(object obj)
    {
        MapCoord other = obj as MapCoord;
        return !ReferenceEquals(other, null) && other.x == x && other.y == y;
    }

    public override int GetHashCode()
    {
        return x * MapConstants.CYCLE_Y + y;
    }

    public static bool operator ==(MapCoord a, MapCoord b)
    {
        if (ReferenceEquals(a, null))
        {
            return ReferenceEquals(b, null);
        }
        return a.Equals(b);
    }

    public static bool operator !=(MapCoord a, MapCoord b)
    {
        return !(a == b);
    }
}
