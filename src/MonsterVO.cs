using System.Collections.Generic;

/// <summary>
/// A monster on the map (id) of a monster type (typeId, a MonsterGDS ID), with what its row
/// says about it.
/// </summary>
public class MonsterVO
{
    public long id;
    public int typeId;
    public MonsterGDS gds;

    public MonsterVO(long id, int typeId)
    {
        this.id = id;
        this.typeId = typeId;
        GDSManager.Instance.monsterGDS.TryGetValue(typeId, out gds);
    }

    public string name
    {
        get { return gds != null ? SELSAVIO.I18N.I18n.T("monster.name." + gds.NAME) : string.Empty; }
    }

    public string desc
    {
        get { return gds != null ? SELSAVIO.I18N.I18n.T("monster.desc." + gds.NAME) : string.Empty; }
    }

    public int avatar
    {
        get { return gds != null ? gds.AVATAR : 0; }
    }

    /// <summary>
    /// MonsterConstants: COMMON_MONSTER, TOWER_MONSTER...
    /// </summary>
    public int type
    {
        get { return gds != null ? gds.TYPE : 0; }
    }

    public int level
    {
        get { return gds != null ? gds.LEVEL : 0; }
    }

    public int maxHP
    {
        get { return gds != null ? gds.HP : 0; }
    }

    public int lifeTime
    {
        get { return gds != null ? gds.LIFE_TIME : 0; }
    }

    public Dictionary<CostConstants, long> costDic
    {
        get
        {
            Dictionary<CostConstants, long> cost = new Dictionary<CostConstants, long>();
            if (gds != null)
            {
                cost[CostConstants.COST_TIME] = gds.COST_TIME;
                cost[CostConstants.COST_FOOD] = gds.COST_FOOD;
                cost[CostConstants.COST_WOOD] = gds.COST_WOOD;
                cost[CostConstants.COST_STONE] = gds.COST_STONE;
                cost[CostConstants.COST_ORE] = gds.COST_ORE;
            }
            return cost;
        }
    }

    /// <summary>
    /// Seconds until a monster shown from start_time to end_time leaves the map; never less than 0.
    /// </summary>
    public int getLeftTime(int start_time, int end_time)
    {
        return System.Math.Max(0, end_time - Settings.ServerTime);
    }
}
