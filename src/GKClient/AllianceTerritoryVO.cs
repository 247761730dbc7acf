using System.Collections.Generic;

namespace GKClient
{
    /// <summary>
    /// The player's alliance's territory on the map: its city, its watch tower (with the radius
    /// it claims) and its resource sites.
    /// </summary>
    public class AllianceTerritoryVO
    {
        public AllianceBuildingVO city;
        public AllianceBuildingVO tower;
        public List<AllianceBuildingVO> sites = new List<AllianceBuildingVO>();
    }
}
