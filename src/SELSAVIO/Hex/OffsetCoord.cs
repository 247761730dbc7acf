using UnityEngine;

namespace SELSAVIO.Hex
{
    /// <summary>
    /// Conversions between cube coordinates and the map's offset coordinates (x column, y row),
    /// laid out "odd-r": pointy-top hexes with each odd row shoved half a hex to the right.
    /// </summary>
    public static class OffsetCoord
    {
        /// <summary>
        /// The column and row of the hex (q, r).
        /// </summary>
        public static Vector2 CubeToOdd_r(int q, int r)
        {
            int col = q + (r - (r & 1)) / 2;
            return new Vector2(col, r);
        }

        /// <summary>
        /// The hex at column x, row y.
        /// </summary>
        public static Hex Odd_rToCube(int x, int y)
        {
            return new Hex(x - (y - (y & 1)) / 2, y);
        }
    }
}
