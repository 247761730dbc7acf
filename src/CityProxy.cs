using System.Collections.Generic;
using SELSAVIO.MVC;
using GKClient;
using GKServer;
using SELSAVIO.Net;

/// <summary>
/// The player's city (its buildings, troops, place and defence), its workers, the alliance's
/// comment board as last read, and the states the city shows.
/// </summary>
public class CityProxy : Proxy
{
    public new const string NAME = "CityProxy";
    public const int CMD_FREE_JOB = 17561;

    public CityVO City;

    /// <summary>
    /// Every worker (job) of the player.
    /// </summary>
    public List<Worker> workers = new List<Worker>();

    /// <summary>
    /// The building jobs the player pressed to finish free, not yet finished.
    /// </summary>
    public List<long> freeJobs = new List<long>();

    /// <summary>
    /// The comment board's page as last read, and the last comment changed.
    /// </summary>
    public ApiAllianceCommentVo allianceComments;
    public AllianceCommentVO allianceComment;

    /// <summary>
    /// The states the city is in (burning, protected, ...), which the watch tower shows.
    /// </summary>
    public List<CityStatesConstants> cityStates = new List<CityStatesConstants>();

    public CityProxy() : base(NAME, null)
    {
    }

    public static CityProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as CityProxy; }
    }

    /// <summary>
    /// The city as the server sent it; its buildings learn their city.
    /// </summary>
    public void SeedCity(CityVO city)
    {
        City = city;
        foreach (BuildingVO building in city.Buildings)
        {
            building.city = city;
        }
        SendNotification(new DefaultNotication("update_city_defense"));
    }

    /// <summary>
    /// The workers as the server sent them. The second builder is the paid one: the HUD is told of
    /// it ("worker_pay"), then of the busy jobs ("worker_doing", with the job that changed, if given).
    /// </summary>
    public void SeedWorkers(List<Worker> list, Worker changed = null)
    {
        workers = list ?? new List<Worker>();
        freeJobs.RemoveAll(id => !workers.Exists(w => w.id == id && w.isBusy));
        List<Worker> builders = GetWorkers(WorkerType.BUILDING);
        if (builders.Count > 1)
        {
            SendNotification(new WorkerNotication("worker_pay", builders[1]));
        }
        SendNotification(new WorkerNotication("worker_doing", changed));
    }

    /// <summary>
    /// A worker that a reply changed: the one with its id takes its job and times (the HUD's bars
    /// hold it), or it joins the workers.
    /// </summary>
    public void SeedWorker(Worker worker)
    {
        if (worker == null)
        {
            return;
        }
        List<Worker> list = new List<Worker>(workers);
        Worker held = list.Find(w => w.id == worker.id);
        if (held != null)
        {
            held.status = worker.status;
            held.sub_type = worker.sub_type;
            held.start_time = worker.start_time;
            held.end_time = worker.end_time;
            held.buildingWorker = worker.buildingWorker;
            held.marchWorker = worker.marchWorker;
        }
        else
        {
            list.Add(worker);
        }
        SeedWorkers(list, held ?? worker);
    }

    /// <summary>
    /// A building that a reply changed (built, upgraded) takes the place of the one with its id
    /// and is shown again.
    /// </summary>
    public void SeedBuilding(BuildingVO building)
    {
        if (building == null)
        {
            return;
        }
        building.city = City;
        int index = City.Buildings.FindIndex(b => b.id == building.id);
        if (index >= 0)
        {
            building.currentCheckStatus = City.Buildings[index].currentCheckStatus;
            City.Buildings[index] = building;
        }
        else
        {
            City.Buildings.Add(building);
        }
        SendNotification(new UpdateBuildingNotication(building));
    }

    public List<Worker> GetWorkers(WorkerType type)
    {
        return workers.FindAll(w => w.type == type);
    }

    /// <summary>
    /// True while the city stands in a kingdom other than its home (a cross-kingdom event).
    /// </summary>
    public bool isCrossKVK()
    {
        return City != null && City.from_world_id != GKGameVO.kid;
    }

    /// <summary>
    /// Stone and ore show only once the city has a quarry or a mine to make them.
    /// </summary>
    public bool IsResDisplay(ResourceConstants res)
    {
        switch (res)
        {
            case ResourceConstants.STONE:
                return City.FindBuildingByType((int)BuildingConstants.QUARRY);
            case ResourceConstants.ORE:
                return City.FindBuildingByType((int)BuildingConstants.MINE);
        }
        return true;
    }

    /// <summary>
    /// A building job within the free time is finished at no cost; it is held here until it ends,
    /// so a second press sends nothing. The reply holds the finished worker, and may hold the
    /// building; the job ends unless its time ended it meanwhile.
    /// </summary>
    public void PressFreeJob(Worker worker)
    {
        if (freeJobs.Contains(worker.id))
        {
            return;
        }
        freeJobs.Add(worker.id);
        var param = new Dictionary<string, object>();
        param["job_id"] = worker.id;
        GKNet.Instance.Send<BuildingServerVO>(NetAPI.GAME_SERVER, CMD_FREE_JOB, param, receive => {
            if (worker.isBusy)
            {
                EndJob(worker, receive.building);
            }
            SeedWorker(receive.worker);
        });
    }

    /// <summary>
    /// A building job that ended (its time is up, or it was finished free): a destroy (a job
    /// building ground) leaves bare ground on its slot; otherwise the building on the slot takes
    /// the reply's building where one came, else its next level. The builder is idle again.
    /// </summary>
    public void EndJob(Worker worker, BuildingVO done)
    {
        BuildingVO building = City.Buildings.Find(b => b.slot == worker.buildingWorker.slot);
        worker.status = 0;
        if (worker.buildingWorker.b_type == (int)BuildingConstants.GROUND)
        {
            City.Buildings.Remove(building);
            SendNotification(new UpdateBuildingNotication(building));
        }
        else if (done != null)
        {
            SeedBuilding(done);
        }
        else
        {
            building.level++;
            building.status = 0;
            SeedBuilding(building);
        }
        SendNotification(new WorkerNotication("finishworker", worker));
    }

    public void RemoveFreeJob(Worker worker)
    {
        freeJobs.Remove(worker.id);
    }

    /// <summary>
    /// The defence the city's walls hold when whole.
    /// </summary>
    public float getTotalCityDefenseCapacity()
    {
        return City.defenceCapacity;
    }

    public void SeedAllianceCommentList(ApiAllianceCommentVo receive)
    {
        allianceComments = receive;
        SendNotification(new DefaultNotication("update_alliance_comment"));
    }

    public void SeedAllianceComment(AllianceCommentVO receive)
    {
        allianceComment = receive;
        SendNotification(new DefaultNotication("update_alliance_comment"));
    }

    /// <summary>
    /// Tells the watch tower each state the city is in, or NONE.
    /// </summary>
    public void UpdateCityState()
    {
        if (cityStates.Count == 0)
        {
            SendNotification(new CityStateNotification("update_city_state", CityStatesConstants.NONE));
        }
        foreach (CityStatesConstants state in cityStates)
        {
            SendNotification(new CityStateNotification("update_city_state", state));
        }
    }

    /// <summary>
    /// The merchant's flag stands in the city while the merchant has goods for it.
    /// </summary>
    public void CheckPeddlerFlag()
    {
        SendNotification(new Notification("show_city_peddler_flag", MapMerchantProxy.Instance.cityItems.Count > 0));
    }

    /// <summary>
    /// An enemy march towards the city set out (true) or ended: the city is under warning while it
    /// comes, and the watch tower is told.
    /// </summary>
    public void SetWarning(bool on)
    {
        cityStates.Remove(CityStatesConstants.WARNING);
        if (on)
        {
            cityStates.Add(CityStatesConstants.WARNING);
        }
        UpdateCityState();
    }
}
