namespace GKClient
{
    /// <summary>
    /// A building of an alliance's territory (typeid, an AllianceBuildingType value): where it
    /// stands, its territory radius r, its defence (leftBuildValue out of TotalDefenseValue) and, for
    /// the alliance city, how many resource sites it may place.
    /// </summary>
    public class AllianceBuildingVO
    {
        public long id;
        public int typeid;
        public long alliance_id;
        public int x;
        public int y;
        public int r;
        public bool HavePlace;
        public AllianceBuildingStatus CurrentStatus;
        public int leftBuildValue;
        public int TotalDefenseValue;
        public int site_upper;
        public int resource_site_count;
        public int apply_resource_site_count;

        public bool IsCity
        {
            get { return typeid == (int)AllianceBuildingType.CITY; }
        }

        public bool IsTower
        {
            get { return typeid == (int)AllianceBuildingType.TOWER; }
        }

        public bool isResourceSite
        {
            get { return typeid == (int)AllianceBuildingType.RESOOURCE_SITE; }
        }

        /// <summary>
        /// Its defence is below full.
        /// </summary>
        public bool IsDamaged
        {
            get { return leftBuildValue < TotalDefenseValue; }
        }

        public bool IsSameAlliance
        {
            get { return alliance_id > 0 && alliance_id == PlayerProxy.Instance.allianceID; }
        }

        /// <summary>
        /// The text "alliance.building.status.&lt;status&gt;", the status being the
        /// AllianceBuildingStatus name in lower case.
        /// </summary>
        public string statusDesc
        {
            get { return SELSAVIO.I18N.I18n.T("alliance.building.status." + CurrentStatus.ToString().ToLower()); }
        }

        public string buildingName
        {
            get { return GetBuildingNameByTypeId(typeid); }
        }

        /// <summary>
        /// The text "alliance.building.&lt;type&gt;", the type being the AllianceBuildingType name in
        /// lower case.
        /// </summary>
        public static string GetBuildingNameByTypeId(int typeid)
        {
            return SELSAVIO.I18N.I18n.T("alliance.building." + ((AllianceBuildingType)typeid).ToString().ToLower());
        }
    }
}
