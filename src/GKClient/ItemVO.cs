namespace GKClient
{
    /// <summary>
    /// An item (id, an ItemGDS ID) and how many of it the player has (count). The item's type is
    /// its id / 100 (an ItemTypeConstants value: 30201 is a BUFF_MAR_TOP_ADD item); a material's
    /// id is its material type * 10 + its quality (1 to 6), so 32 is type 3 at quality 2.
    /// </summary>
    public class ItemVO : GKClientVO
    {
        public int id;
        public int count;
        public bool isNew;
        public ItemGDS itemGDS;

        public ItemVO(int id, int count = 0)
        {
            this.id = id;
            this.count = count;
            GDSManager.Instance.itemGDS.TryGetValue(id, out itemGDS);
        }

        public int type
        {
            get { return id / 100; }
        }

        public string name
        {
            get { return itemGDS != null ? SELSAVIO.I18N.I18n.T(itemGDS.NAME) : string.Empty; }
        }

        public string desc
        {
            get { return itemGDS != null ? SELSAVIO.I18N.I18n.T(itemGDS.NAME + ".desc") : string.Empty; }
        }

        public string IconName
        {
            get { return ItemProxy.Instance.getItemIconName(itemGDS); }
        }

        public string getIcoPath()
        {
            return ItemProxy.Instance.getItemIconPath(IconName);
        }

        /// <summary>
        /// A material's own background, or the shared one of gems; null for other items.
        /// </summary>
        public string getIcoBGPath()
        {
            if (IsMaterial)
            {
                return ItemProxy.Instance.getItemIconBGPath(itemGDS.ICON_BG);
            }
            return IsGem ? ItemProxy.Instance.getDefaultIcoBGPath : null;
        }

        public bool IsMaterial
        {
            get { return itemGDS != null && itemGDS.TYPE == (int)ItemClassConstants.MATERIAL; }
        }

        public bool IsGem
        {
            get { return itemGDS != null && itemGDS.TYPE == (int)ItemClassConstants.GEM; }
        }

        public int quality
        {
            get
            {
                if (IsMaterial)
                {
                    return id % 10;
                }
                return itemGDS != null ? itemGDS.QUALITY : (int)ItemQualityConstants.MIN;
            }
        }

        public int getIcoQuality()
        {
            return quality;
        }

        public int display_attr
        {
            get { return itemGDS != null ? itemGDS.DISPLAY_ATTR : 0; }
        }

        public int useable
        {
            get { return itemGDS != null ? itemGDS.USEABLE : 0; }
        }

        public int unlockLevel
        {
            get { return itemGDS != null ? itemGDS.UNLOCK_LEVEL : 0; }
        }

        public int materialType
        {
            get { return id / 10; }
        }

        /// <summary>
        /// The text "material.&lt;materialType&gt;.name", the same for each quality of the type.
        /// </summary>
        public string MaterialTypeName
        {
            get { return SELSAVIO.I18N.I18n.T("material." + materialType + ".name"); }
        }

        /// <summary>
        /// The material of the next quality, which four of this one make.
        /// </summary>
        public int ComposeID
        {
            get { return id + 1; }
        }

        public int GetComposeItemQuality
        {
            get { return quality + 1; }
        }

        /// <summary>
        /// The material of the quality below, which this one breaks into.
        /// </summary>
        public int DecomposeID
        {
            get { return id - 1; }
        }

        public int GetDecomposeItemQuality
        {
            get { return quality - 1; }
        }
    }
}
