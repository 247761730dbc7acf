using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Where the map's cells lie on the ground: pointy-top hexes 200 units from centre to corner
/// (346.4 wide, rows 300 apart, as HexLayer's view sizes count them), cell (0, 0) at the origin,
/// x to the right and y growing down the screen (lower z).
/// </summary>
public class MapLayout
{
    public const float HEX_SIZE = 200f;

    public SELSAVIO.Hex.Layout layout = new SELSAVIO.Hex.Layout(HEX_SIZE);

    /// <summary>
    /// The cell's centre on the ground plane, as (x, z).
    /// </summary>
    public Vector2 MapCoordToPixel(MapCoord coord)
    {
        return layout.HexToPixel(coord.HexCoord);
    }

    /// <summary>
    /// The cell's centre as a ground position (x, 0, z).
    /// </summary>
    public Vector3 MapCoordToPixel(int x, int y)
    {
        Vector2 p = MapCoordToPixel(new MapCoord(x, y));
        return new Vector3(p.x, 0, p.y);
    }

    /// <summary>
    /// The cell under a ground point (x, z).
    /// </summary>
    public MapCoord PixelToMapCoord(Vector2 pixel)
    {
        SELSAVIO.Hex.Hex h = layout.PixelToHex(pixel);
        Vector2 offset = SELSAVIO.Hex.OffsetCoord.CubeToOdd_r(h.q, h.r);
        return new MapCoord((int)offset.x, (int)offset.y);
    }

    /// <summary>
    /// Every cell with x from left to right and y from bottom to top, row by row.
    /// </summary>
    public static IEnumerable<MapCoord> Rhombus(int left, int right, int bottom, int top)
    {
        for (int y = bottom; y <= top; y++)
        {
            for (int x = left; x <= right; x++)
            {
                yield return new MapCoord(x, y);
            }
        }
    }
}
