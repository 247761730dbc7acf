using System;
using System.Collections.Generic;
using SELSAVIO.Net;
using GKServer;

/// <summary>
/// The part of NetProxy that the loading chain asks: each request seeds its proxy, then the
/// callback lets the next loading step run. A failed reply stops the chain at the net error.
/// </summary>
public partial class NetProxy {

    /// <summary>
    /// The player's city with its buildings, and the player's workers.
    /// </summary>
    public void OnGetCityInfo(Action callback) {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<CityInfoServerVO>(NetAPI.GAME_SERVER, 13001, param, (CityInfoServerVO receive) => {
            CityProxy.Instance.SeedCity(receive.city);
            CityProxy.Instance.SeedWorkers(receive.workers);
            callback();
        });
    }

    /// <summary>
    /// The items the player owns, by id.
    /// </summary>
    public void OnGetPlayerItems(Action callback) {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<PlayerItemsServerVO>(NetAPI.GAME_SERVER, 13206, param, (PlayerItemsServerVO receive) => {
            ItemProxy.Instance.SeedPlayerItems(receive.items);
            callback();
        });
    }

    /// <summary>
    /// The player's running buffs: each is set on the buff of its sub type.
    /// </summary>
    public void OnGetPlayerBuffs(Action callback) {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<PlayerBuffsServerVO>(NetAPI.GAME_SERVER, 13112, param, (PlayerBuffsServerVO receive) => {
            List<BuffVO> buffs = BuffProxy.Instance.getAllPlayerBuffs();
            foreach (BuffVO buff in receive.buffs) {
                BuffVO held = buffs.Find(b => b.subType == buff.subType);
                if (held == null) {
                    buffs.Add(buff);
                } else {
                    held.id = buff.id;
                    held.status = buff.status;
                    held.end_time = buff.end_time;
                }
            }
            callback();
        });
    }

    /// <summary>
    /// The level the player has reached in each research.
    /// </summary>
    public void OnGetResearchList(Action callback) {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<ResearchListServerVO>(NetAPI.GAME_SERVER, 13113, param, (ResearchListServerVO receive) => {
            ResearchProxy.Instance.levels.Clear();
            foreach (KeyValuePair<string, int> kv in receive.researchs) {
                ResearchProxy.Instance.levels[Convert.ToInt32(kv.Key)] = kv.Value;
            }
            callback();
        });
    }

    /// <summary>
    /// The player's main quests.
    /// </summary>
    public void OnGetTaskList(Action callback) {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<TaskListServerVO>(NetAPI.GAME_SERVER, 13303, param, (TaskListServerVO receive) => {
            TaskProxy.Instance.initPlayerTasks(receive.tasks);
            callback();
        });
    }

    /// <summary>
    /// First load of one kind of timed quests (TaskType); GetTimeTaskList refreshes them later.
    /// </summary>
    public void InitTimeTaskList(int type, Action callback) {
        var param = new Dictionary<string, object> ();
        param ["type"] = type;
        GKNet.Instance.Send<TimeTaskListServerVO>(NetAPI.GAME_SERVER, 13302, param, (TimeTaskListServerVO receive) => {
            TaskProxy.Instance.updateTimeTaskRefreshTime(receive.refresh_time, type);
            TaskProxy.Instance.initPlayerTimeTasks(receive.list, receive.gds_list, type);
            callback();
        });
    }
}
