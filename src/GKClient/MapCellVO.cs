using System.Collections.Generic;

namespace GKClient
{
    /// <summary>
    /// One cell of the map: its world coordinates (worldx, worldy) and the coordinates inside its
    /// kingdom (localX, localY), its ground (type, dectype) and what stands on it (obj_type, a
    /// MapTypeConstants value; obj_id and obj_typeid name the object and its row) with its owner.
    /// </summary>
    public class MapCellVO
    {
        public int worldx;
        public int worldy;
        public int localX;
        public int localY;
        public int kid;

        public int type;
        public int dectype;
        public int level;
        public long obj_id;
        public int obj_type;
        public int obj_typeid;
        public long kind;
        public List<int> states;
        public MapCellExtraInfoVO extraInfo;
        public AllianceBuildingVO building;
        public ThroneVO throne;
        public MapMerchantVO merchant;

        public int playerId;
        public string playerName;
        public int skin;
        public int from_world_id;
        public long alliance_id;
        public string alliance_name;
        public string alliance_tag;
        public string alliance_icon;

        /// <summary>
        /// In the player's view, and in the view of the player's dragon.
        /// </summary>
        public bool IsView;
        public bool HaveDragonView;
        /// <summary>
        /// A resource field that a killed monster left.
        /// </summary>
        public bool isMonsterDropRes;

        public MapCellVO()
        {
        }

        /// <summary>
        /// The cell at (localX, localY) of kingdom kid.
        /// </summary>
        public MapCellVO(int localX, int localY, int kid)
        {
            this.localX = localX;
            this.localY = localY;
            this.kid = kid;
            ServerVO server = ServerProxy.Instance.servers.Find(s => s.kid == kid);
            worldx = server.minX + localX;
            worldy = server.minY + localY;
        }

        public bool isCity
        {
            get { return obj_type == (int)MapTypeConstants.CITY; }
        }

        public bool isResource
        {
            get { return obj_type >= (int)MapTypeConstants.FOOD && obj_type <= (int)MapTypeConstants.GOLD; }
        }

        public bool isAllianceBuilding
        {
            get { return obj_type == (int)MapTypeConstants.ALLIANCE_BUILDING; }
        }

        public bool isAllianceResourceSite
        {
            get { return isResource && building != null && building.isResourceSite; }
        }

        public bool IsMapMerchant
        {
            get { return MonsterType == MonsterConstants.MERCHANT; }
        }

        public bool IsMapMerchantStation
        {
            get { return MonsterType == MonsterConstants.MERCHANT_STATION; }
        }

        private int MonsterType
        {
            get { return obj_type == (int)MapTypeConstants.MONSTER && obj_typeid > 0 ? MonsterProxy.Instance.getMonster(obj_id, obj_typeid).type : 0; }
        }

        public bool IsBlock
        {
            get { return MapConstants.blockList.Contains(type); }
        }

        public bool IsIce
        {
            get { return MapConstants.IsIce(type); }
        }

        public bool IsFire
        {
            get { return MapConstants.IsFire(type); }
        }

        public bool IsOccupy
        {
            get { return playerId > 0; }
        }

        public bool IsBySelfOccupy
        {
            get { return IsOccupy && playerId == PlayerProxy.Instance.playerId; }
        }

        public bool isSelfTower
        {
            get { return IsBySelfOccupy; }
        }

        public bool IsSameAlliance
        {
            get { return alliance_id > 0 && alliance_id == PlayerProxy.Instance.allianceID; }
        }

        /// <summary>
        /// The name of what stands on the cell: the text "common.&lt;type&gt;", the type being the
        /// MapTypeConstants name in lower case (common.food).
        /// </summary>
        public string objTypeName
        {
            get { return SELSAVIO.I18N.I18n.T("common." + ((MapTypeConstants)obj_type).ToString().ToLower()); }
        }

        /// <summary>
        /// Its icon, "ico_" and the same name (ico_food).
        /// </summary>
        public string objTypeSpriteName
        {
            get { return "ico_" + ((MapTypeConstants)obj_type).ToString().ToLower(); }
        }

        /// <summary>
        /// Hex steps from this cell to (x, y) of the same kingdom.
        /// </summary>
        public int Distance(int x, int y)
        {
            return new MapCoord(localX, localY).Distance(new MapCoord(x, y));
        }

        /// <summary>
        /// Leaves the bare ground: the object, its owner and what it held are gone.
        /// </summary>
        public void ToNormalTile()
        {
            obj_type = (int)MapTypeConstants.NONE;
            obj_id = 0;
            obj_typeid = 0;
            level = 0;
            kind = 0;
            states = null;
            extraInfo = null;
            building = null;
            throne = null;
            merchant = null;
            playerId = 0;
            playerName = null;
            skin = 0;
            alliance_id = 0;
            alliance_name = null;
            alliance_tag = null;
            alliance_icon = null;
            isMonsterDropRes = false;
        }
    }
}
