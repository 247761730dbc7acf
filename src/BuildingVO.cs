using System.Collections.Generic;
using GKClient;

/// <summary>
/// A building of the player's city (or a building that a slot could hold, at level 0): its type
/// (type_id, a BuildingConstants value), slot and level, and what its next level costs and needs,
/// which the city fills from the building tables.
/// </summary>
public class BuildingVO
{
    public CityVO city;
    public long id;
    public int slot;
    public int type_id;
    public int level;
    public int status;
    /// <summary>
    /// The level that building this VO reaches: its next level, unless set (the detail's
    /// next-level VO names its own).
    /// </summary>
    public int buildLevel;

    private BuildingGDS Gds
    {
        get { return GDSManager.Instance.GetBuildingGDS(type_id); }
    }

    private int BuildLevel
    {
        get { return buildLevel > 0 ? buildLevel : level + 1; }
    }

    public int maxLevel
    {
        get { return Gds != null ? Gds.MAX_LEVEL : 0; }
    }

    public int maxCount
    {
        get { return Gds != null ? Gds.MAX_COUNT : 0; }
    }

    public int order
    {
        get { return Gds != null ? Gds.ORDER : 0; }
    }

    public string picPath
    {
        get { return Gds != null ? Gds.ICON : string.Empty; }
    }

    /// <summary>
    /// What building BuildLevel takes: its time and resources (none past the table's levels).
    /// </summary>
    public Dictionary<CostConstants, long> cost
    {
        get
        {
            Dictionary<CostConstants, long> dict = new Dictionary<CostConstants, long>();
            long[][] levels = Gds == null || string.IsNullOrEmpty(Gds.COST) ? new long[0][] : JsonUtil.ToObject<long[][]>(Gds.COST);
            long[] row = BuildLevel <= levels.Length ? levels[BuildLevel - 1] : new long[5];
            for (int i = 0; i < row.Length; i++)
            {
                dict[(CostConstants)i] = row[i];
            }
            return dict;
        }
    }

    public int needItemID;
    public int needItemID2;

    /// <summary>
    /// The buildings that BuildLevel needs.
    /// </summary>
    public BuildingRequireVO require
    {
        get
        {
            BuildingRequireVO vo = new BuildingRequireVO();
            int[][][] levels = Gds == null || string.IsNullOrEmpty(Gds.REQUIRE) ? new int[0][][] : JsonUtil.ToObject<int[][][]>(Gds.REQUIRE);
            if (BuildLevel <= levels.Length)
            {
                foreach (int[] pair in levels[BuildLevel - 1])
                {
                    vo.buildings[pair[0]] = pair[1];
                }
            }
            return vo;
        }
    }

    /// <summary>
    /// What the building gives at its level, per property: the table's EFFECT times the level.
    /// </summary>
    public Dictionary<PropertyConstants, float> effects
    {
        get
        {
            Dictionary<PropertyConstants, float> dict = new Dictionary<PropertyConstants, float>();
            if (Gds != null && !string.IsNullOrEmpty(Gds.EFFECT))
            {
                foreach (float[] effect in JsonUtil.ToObject<float[][]>(Gds.EFFECT))
                {
                    dict[(PropertyConstants)(int)effect[0]] = effect[1] * level;
                }
            }
            return dict;
        }
    }

    public bool CanBuild;
    public string BuildTip;
    public bool IsInfoStatus;
    /// <summary>
    /// 1 while the building is marked as upgradable, 0 otherwise (CheckUpgradeCommand).
    /// </summary>
    public int currentCheckStatus;

    public BuildingVO(CityVO city)
    {
        this.city = city;
    }

    /// <summary>
    /// The building type's key in the texts: "building.&lt;type_name&gt;.name".
    /// </summary>
    public string type_name
    {
        get
        {
            BuildingGDS gds = GDSManager.Instance.GetBuildingGDS(type_id);
            return gds != null ? gds.TYPE.ToLower() : string.Empty;
        }
    }

    public string Desc
    {
        get { return SELSAVIO.I18N.I18n.T("building." + type_name + ".desc"); }
    }

    public long costFood
    {
        get { return GetCost(CostConstants.COST_FOOD); }
    }

    public long costWood
    {
        get { return GetCost(CostConstants.COST_WOOD); }
    }

    public long costStone
    {
        get { return GetCost(CostConstants.COST_STONE); }
    }

    public long costOre
    {
        get { return GetCost(CostConstants.COST_ORE); }
    }

    private long GetCost(CostConstants type)
    {
        long value;
        return cost.TryGetValue(type, out value) ? value : 0;
    }

    public float GetEffect(PropertyConstants property)
    {
        float value;
        return effects.TryGetValue(property, out value) ? value : 0;
    }

    /// <summary>
    /// How many buildings of this type the city has.
    /// </summary>
    public int count
    {
        get
        {
            List<BuildingVO> list = city.FindBuildingsByType(type_id);
            return list == null ? 0 : list.Count;
        }
    }

    public bool ReachMaxCount
    {
        get { return maxCount > 0 && count >= maxCount; }
    }

    /// <summary>
    /// True when the building has a next level and the city has, for each required type, a
    /// building of that type at the required level or higher.
    /// </summary>
    public bool CheckRequirements()
    {
        if (level >= maxLevel)
        {
            return false;
        }
        foreach (KeyValuePair<int, int> kv in require.buildings)
        {
            List<BuildingVO> list = city.FindBuildingsByType(kv.Key);
            if (list == null || list.FindAll(b => b.level >= kv.Value).Count == 0)
            {
                return false;
            }
        }
        return true;
    }
}
