namespace SELSAVIO.Hex
{
    /// <summary>
    /// A hex in cube coordinates (q + r + s = 0); the map's cells are these hexes.
    /// </summary>
    public class Hex
    {
        /// <summary>
        /// The six neighbours' offsets, counter-clockwise from the east.
        /// </summary>
        private static readonly int[,] directions = { { 1, 0 }, { 1, -1 }, { 0, -1 }, { -1, 0 }, { -1, 1 }, { 0, 1 } };

        public readonly int q;
        public readonly int r;
        public readonly int s;

        public Hex(int q, int r)
        {
            this.q = q;
            this.r = r;
            this.s = -q - r;
        }

        /// <summary>
        /// The neighbour in direction 0 to 5.
        /// </summary>
        public Hex Neighbor(int direction)
        {
            return new Hex(q + directions[direction, 0], r + directions[direction, 1]);
        }

        /// <summary>
        /// The number of steps from this hex to another.
        /// </summary>
        public int Distance(Hex other)
        {
            return (System.Math.Abs(q - other.q) + System.Math.Abs(r - other.r) + System.Math.Abs(s - other.s)) / 2;
        }
    }
}
