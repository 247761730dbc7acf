using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using GKClient;
using GKView;
using SELSAVIO.I18N;
using SELSAVIO.Net;

/// <summary>
/// The player's marches: the checks before one sets out (stamina, the peace shield, troops, a
/// free march slot), how long it travels, sending it, and what a gathering march has gathered.
/// </summary>
public class MarchProxy : Proxy
{
    public new const string NAME = "MarchProxy";
    public const int CMD_CREATE_MARCH = 17571;

    public MarchProxy() : base(NAME, null)
    {
    }

    public static MarchProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as MarchProxy; }
    }

    public bool HaveTroops(Dictionary<int, int> troops)
    {
        foreach (int count in troops.Values)
        {
            if (count > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when no march slot is free.
    /// </summary>
    public bool MarchWorkerFull()
    {
        return !CityProxy.Instance.GetWorkers(WorkerType.MARCH).Exists(w => !w.isBusy);
    }

    /// <summary>
    /// Seconds from the city to the cell: the slowest troop's seconds per cell (the units table's
    /// SPEED) times the distance, shortened by the hero's march speed bonus. 0 with no troops.
    /// </summary>
    public int GetTroopMarchTime(MapCellVO cell, List<TroopVO> troops, int marchType)
    {
        int slowest = 0;
        foreach (TroopVO troop in troops)
        {
            UnitsGDS gds = GDSManager.Instance.unitsGDS.Find(u => u.ID == troop.type_id);
            if (gds != null && gds.SPEED > slowest)
            {
                slowest = gds.SPEED;
            }
        }
        int distance = cell.Distance(CityProxy.Instance.City.xCoord, CityProxy.Instance.City.yCoord);
        float bonus = PropertyProxy.Instance.GetAbsBuff(PropertyConstants.HERO_MARCH_SPEED, 100);
        return (int)Math.Ceiling(distance * slowest * 100f / (100f + bonus));
    }

    /// <summary>
    /// What a march gathering speed per hour has gathered since start_time.
    /// </summary>
    public int GetGethed(int speed, int start_time)
    {
        return (int)((long)speed * Math.Max(0, Settings.ServerTime - start_time) / 3600);
    }

    /// <summary>
    /// An attack on a monster costs the hero stamina (体力); without enough the march stops here.
    /// </summary>
    public void CheckPower(MarchVO march, Action next)
    {
        if (march.mapCell.obj_type == (int)MapTypeConstants.MONSTER)
        {
            int cost = MonsterProxy.Instance.getStaminaCost(GameConfigGDS.monster_stamina_cost);
            if (PlayerProxy.Instance.CurrentStamina < cost)
            {
                GKAlert.Show(I18n.T("alert.notice.stamina.notenough"));
                return;
            }
        }
        next();
    }

    /// <summary>
    /// A hostile march breaks the player's peace shield: with the shield on, the player confirms
    /// first and the march goes with 1 (break it); otherwise with 0.
    /// </summary>
    public void CheckProtection(MapCellVO cell, Action<int> next, bool hostile)
    {
        bool shield = BuffProxy.Instance.getAllPlayerBuffs().Exists(b => b.subType == (int)BuffSubTypeConstants.PEACE_SHIELD && b.status == BuffVO.STATUS_ON);
        if (hostile && shield)
        {
            GKAlert.Show(I18n.T("alert.notice.march.break_peaceshield"), I18n.T("common.notice"), ALERT_LEVEL.NOTICE, ButtonFlag.RIGHT, I18n.T("common.ok"), () => next(1));
            return;
        }
        next(0);
    }

    /// <summary>
    /// Sends the march; the reply's worker takes its march slot (a worker of the same id) among the
    /// player's workers, and the worker bar and the map hear of it.
    /// </summary>
    public void CreateMarch(MapCellVO cell, MarchSubType type, Dictionary<int, int> troops, int do_break_peaceshield, Action callback, int rallyTime, long targetJobId)
    {
        var param = new Dictionary<string, object>();
        param["x"] = cell.worldx;
        param["y"] = cell.worldy;
        param["kid"] = cell.kid;
        param["type"] = (int)type;
        Dictionary<string, int> army = new Dictionary<string, int>();
        foreach (KeyValuePair<int, int> kv in troops)
        {
            if (kv.Value > 0)
            {
                army[kv.Key.ToString()] = kv.Value;
            }
        }
        param["troops"] = army;
        param["do_break_peaceshield"] = do_break_peaceshield;
        param["rally_time"] = rallyTime;
        param["target_job_id"] = targetJobId;
        GKNet.Instance.Send<Dictionary<string, Worker>>(NetAPI.GAME_SERVER, CMD_CREATE_MARCH, param, receive => {
            Worker worker;
            if (receive.TryGetValue("worker", out worker) && worker != null)
            {
                List<Worker> workers = CityProxy.Instance.workers;
                int slot = workers.FindIndex(w => w.id == worker.id);
                if (slot >= 0)
                {
                    workers[slot] = worker;
                }
                else
                {
                    workers.Add(worker);
                }
                SendNotification(new WorkerNotication("worker_doing", worker));
            }
            if (callback != null)
            {
                callback();
            }
        });
    }

    /// <summary>
    /// A march whose time is up: one coming back is home and its slot free again; any other has
    /// reached its target and comes back over the same time.
    /// </summary>
    public void EndMarch(Worker worker)
    {
        if (worker.sub_type == (int)MarchSubType.BACK)
        {
            worker.status = 0;
            SendNotification(new WorkerNotication("finishworker", worker));
            return;
        }
        MarchWorker march = worker.marchWorker;
        int time = worker.end_time - worker.start_time;
        worker.sub_type = (int)MarchSubType.BACK;
        worker.start_time = worker.end_time;
        worker.end_time = worker.start_time + time;
        worker.marchWorker = new MarchWorker { start_x = march.end_x, start_y = march.end_y, end_x = march.start_x, end_y = march.start_y };
        SendNotification(new WorkerNotication("worker_doing", worker));
    }

    /// <summary>
    /// The line the march walks on the map: from its start through the path's corner to its end.
    /// </summary>
    public MarchLineVO GetMarchLine(Worker worker)
    {
        MarchWorker march = worker.marchWorker;
        List<MapCoord> coords = MapVO.FindPath(new MapCoord(march.start_x, march.start_y), new MapCoord(march.end_x, march.end_y));
        return new MarchLineVO
        {
            obj_id = worker.uid,
            avatar = PlayerProxy.Instance.Avatar,
            startX = coords[0].x,
            startY = coords[0].y,
            cornerX = coords[1].x,
            cornerY = coords[1].y,
            endX = coords[2].x,
            endY = coords[2].y
        };
    }
}
