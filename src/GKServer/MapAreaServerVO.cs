using System.Collections.Generic;
using GKClient;

namespace GKServer
{
    /// <summary>
    /// Reply to 13048: what stands on the cells of one map area (the cells not in the list are bare
    /// ground), with their world and kingdom coordinates.
    /// </summary>
    public class MapAreaServerVO
    {
        public List<MapCellVO> list;
    }
}
