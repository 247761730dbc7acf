using System;
using System.Collections.Generic;
using GKClient;

/// <summary>
/// The player's city as the server sends it: where it stands (its home kingdom is
/// from_world_id), its defence, how many troops one march may take, its buildings and its troops
/// and traps. A troop type id over 500 is a trap (its family, type_id / 100, is 5 or more).
/// </summary>
public class CityVO
{
    public long id;
    public int xCoord;
    public int yCoord;
    public int from_world_id;
    public int defence;
    public int defenceCapacity;
    public int MaxMarchCapacity;
    public List<BuildingVO> Buildings = new List<BuildingVO>();
    public List<TroopVO> troops = new List<TroopVO>();

    public List<BuildingVO> FindBuildingsByType(int type)
    {
        return Buildings.FindAll(b => b.type_id == type);
    }

    public bool FindBuildingByType(int type)
    {
        return Buildings.Exists(b => b.type_id == type);
    }

    public BuildingVO FindBuildingVOByType(int type)
    {
        return Buildings.Find(b => b.type_id == type);
    }

    /// <summary>
    /// The highest of the type; null when the city has none.
    /// </summary>
    public BuildingVO FindHighLevelBuildingByType(int type)
    {
        BuildingVO high = null;
        foreach (BuildingVO b in FindBuildingsByType(type))
        {
            if (high == null || b.level > high.level)
            {
                high = b;
            }
        }
        return high;
    }

    public BuildingVO getCastleBuilding()
    {
        return FindHighLevelBuildingByType((int)BuildingConstants.CASTLE);
    }

    public BuildingVO getWallsBuilding()
    {
        return FindHighLevelBuildingByType((int)BuildingConstants.WALLS);
    }

    public BuildingVO FindBarracksBuilding()
    {
        return FindHighLevelBuildingByType((int)BuildingConstants.BARRACKS);
    }

    public BuildingVO FindRangeBuilding()
    {
        return FindHighLevelBuildingByType((int)BuildingConstants.RANGE);
    }

    public BuildingVO FindStablesBuilding()
    {
        return FindHighLevelBuildingByType((int)BuildingConstants.STABLES);
    }

    public BuildingVO FindChariotBuilding()
    {
        return FindHighLevelBuildingByType((int)BuildingConstants.CHARIOT);
    }

    public BuildingVO FindCollegeBuilding()
    {
        return FindHighLevelBuildingByType((int)BuildingConstants.COLLEGE);
    }

    /// <summary>
    /// Null while a worker of the type is free; when all are busy, the one that ends first (the
    /// one to speed up).
    /// </summary>
    public Worker IsWorkersBusy(WorkerType type)
    {
        List<Worker> workers = CityProxy.Instance.GetWorkers(type);
        if (workers.Count == 0 || workers.Exists(w => !w.isBusy))
        {
            return null;
        }
        workers.Sort((a, b) => a.end_time.CompareTo(b.end_time));
        return workers[0];
    }

    private static bool IsTrap(TroopVO troop)
    {
        return troop.type_id / 100 >= 5;
    }

    /// <summary>
    /// The troops the player can march with (no traps, none at 0).
    /// </summary>
    public List<TroopVO> FindPlayerTroops()
    {
        return troops.FindAll(t => !IsTrap(t) && t.count > 0);
    }

    /// <summary>
    /// True while a march-size buff is on.
    /// </summary>
    public bool HaveMarchCapacityBuff
    {
        get { return BuffProxy.Instance.getAllPlayerBuffs().Exists(b => b.subType == (int)BuffSubTypeConstants.MARCH_SIZE && b.status == BuffVO.STATUS_ON); }
    }

    private long UnitsPower(bool traps)
    {
        long power = 0;
        foreach (TroopVO troop in troops)
        {
            UnitsGDS gds = GDSManager.Instance.unitsGDS.Find(u => u.ID == troop.type_id);
            if (IsTrap(troop) == traps && gds != null)
            {
                power += (long)gds.POWER * troop.count;
            }
        }
        return power;
    }

    public long troopPower()
    {
        return UnitsPower(false);
    }

    public long trapPower()
    {
        return UnitsPower(true);
    }

    /// <summary>
    /// Each building's POWER per level times its level.
    /// </summary>
    public long buildingPower()
    {
        long power = 0;
        foreach (BuildingVO b in Buildings)
        {
            BuildingGDS gds = GDSManager.Instance.GetBuildingGDS(b.type_id);
            if (gds != null)
            {
                power += (long)gds.POWER * b.level;
            }
        }
        return power;
    }

    /// <summary>
    /// The gold that builds the level at once: its time and its resources, each at the game
    /// config's rate, rounded up.
    /// </summary>
    public int instantBuildingCostGold(BuildingVO next)
    {
        long time;
        next.cost.TryGetValue(CostConstants.COST_TIME, out time);
        long resources = next.costFood + next.costWood + next.costStone + next.costOre;
        return (int)Math.Ceiling(time * GameConfigGDS.time_to_gold + resources * GameConfigGDS.resource_to_gold);
    }
}
