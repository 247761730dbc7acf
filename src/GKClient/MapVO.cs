using System.Collections.Generic;

namespace GKClient
{
    /// <summary>
    /// The cells of the kingdom on show, kept by their coordinates inside the kingdom (world
    /// coordinates wrap every MapConstants.CYCLE_X by CYCLE_Y cells), and the alliance territories
    /// they hold. MIDDLE is the kingdom's centre, where the king's castle stands.
    /// </summary>
    public class MapVO
    {
        public static readonly MapCoord MIDDLE = new MapCoord(MapConstants.CYCLE_X / 2, MapConstants.CYCLE_Y / 2);

        public MapCellVO[,] cellPools = new MapCellVO[MapConstants.CYCLE_X, MapConstants.CYCLE_Y];

        private Dictionary<long, DrawLineVO> territory = new Dictionary<long, DrawLineVO>();

        /// <summary>
        /// Forgets every cell, so the map is read again from the server.
        /// </summary>
        public void Clear()
        {
            System.Array.Clear(cellPools, 0, cellPools.Length);
        }

        public MapCellVO GetCell(int worldx, int worldy)
        {
            return cellPools[Wrap(worldx, MapConstants.CYCLE_X), Wrap(worldy, MapConstants.CYCLE_Y)];
        }

        public void SetCell(int worldx, int worldy, MapCellVO vo)
        {
            cellPools[Wrap(worldx, MapConstants.CYCLE_X), Wrap(worldy, MapConstants.CYCLE_Y)] = vo;
        }

        private static int Wrap(int value, int size)
        {
            return (value % size + size) % size;
        }

        /// <summary>
        /// Rebuilds the territories from the cells: each alliance building but a resource site
        /// (keyed by its obj_id) covers the cells within its radius r.
        /// </summary>
        public Dictionary<long, DrawLineVO> UpdateTerritory()
        {
            territory = new Dictionary<long, DrawLineVO>();
            foreach (MapCellVO cell in cellPools)
            {
                if (cell != null && cell.isAllianceBuilding && cell.building != null && !cell.building.isResourceSite)
                {
                    DrawLineVO item = new DrawLineVO();
                    item.vo = cell;
                    item.mergeList = MapCoord.GetCenterCoord(cell.worldx, cell.worldy, cell.building.r, true);
                    territory[cell.obj_id] = item;
                }
            }
            return territory;
        }

        /// <summary>
        /// The territories as UpdateTerritory last built them.
        /// </summary>
        public Dictionary<long, DrawLineVO> GetCurrentTerritory()
        {
            return territory;
        }

        /// <summary>
        /// A shortest march from one cell to another in at most two straight legs: start, corner,
        /// end. The legs run along the two hex directions on either side of the target, so the
        /// corner equals the start or the end when one straight line reaches it.
        /// </summary>
        public static List<MapCoord> FindPath(MapCoord from, MapCoord to)
        {
            SELSAVIO.Hex.Hex a = from.HexCoord;
            SELSAVIO.Hex.Hex b = to.HexCoord;
            int dq = b.q - a.q;
            int dr = b.r - a.r;
            MapCoord corner = to;
            for (int i = 0; i < 6; i++)
            {
                SELSAVIO.Hex.Hex d1 = new SELSAVIO.Hex.Hex(0, 0).Neighbor(i);
                SELSAVIO.Hex.Hex d2 = new SELSAVIO.Hex.Hex(0, 0).Neighbor((i + 1) % 6);
                int det = d1.q * d2.r - d2.q * d1.r;
                int steps1 = (dq * d2.r - d2.q * dr) / det;
                int steps2 = (d1.q * dr - dq * d1.r) / det;
                if (steps1 >= 0 && steps2 >= 0)
                {
                    UnityEngine.Vector2 pos = SELSAVIO.Hex.OffsetCoord.CubeToOdd_r(a.q + steps1 * d1.q, a.r + steps1 * d1.r);
                    corner = new MapCoord((int)pos.x, (int)pos.y);
                    break;
                }
            }
            return new List<MapCoord> { from, corner, to };
        }
    }
}
