using UnityEngine;
using System.Collections.Generic;
using SELSAVIO.Net;
using System;
using GKServer;
using GKClient;
using SELSAVIO.MVC;

/// <summary>
/// The rest of NetProxy: the proxy itself, the requests the screens and proxies send, and the
/// handlers of what the server sends unasked. Replies that change the player's items, resources
/// or state are applied before the caller's callback runs. Command ids: 130xx city, troops and
/// marches, 131xx player, 132xx items, 133xx quests, 134xx seven-day rewards, 135xx equipment,
/// 136xx payment and activities, 137xx mail and chat, 139xx other kingdoms, 140xx server pushes,
/// 16xxx alliance.
/// </summary>
public partial class NetProxy : Proxy {

    public new const string NAME = "NetProxy";

    public NetProxy() : base(NAME, null) {
    }

    public static NetProxy Instance {
        get {
            return Facade.Instance.RetrieveProxy(NetProxy.NAME) as NetProxy;
        }
    }

    /// <summary>
    /// Applies what an item, gold or reward request changed: the items, then the rewards' items,
    /// then resources, the player's state and the job.
    /// </summary>
    private void SeedItemReply(ItemServerVO receive) {
        ItemProxy.Instance.ChangePlayerItems(receive.item);
        if (receive.rewards != null) {
            ItemProxy.Instance.ChangePlayerItems(receive.rewards.inventory);
        }
        PlayerProxy.Instance.SeedResource(receive.player_resource);
        PlayerProxy.Instance.SeedConfig(receive.player_config);
        CityProxy.Instance.SeedWorker(receive.worker);
    }

    /// <summary>
    /// Sends a request whose reply carries the player's changes and applies them before the
    /// callback.
    /// </summary>
    private void SendPlayerRequest(int cmd, Dictionary<string, object> param, Action callback, Action error = null) {
        GKNet.Instance.Send1<ItemServerVO>(NetAPI.GAME_SERVER, cmd, param, (ItemServerVO receive) => {
            SeedItemReply(receive);
            if (callback != null) {
                callback();
            }
        }, error);
    }

    /// <summary>
    /// A request paid with count of an item, or with its gold price when gold is above 0.
    /// </summary>
    private void SendItemRequest(int cmd, Dictionary<string, object> param, int itemId, int count, int gold, Action callback, Action error = null) {
        param ["item_type"] = itemId;
        param ["item_count"] = count;
        param ["item_gold"] = gold;
        SendPlayerRequest(cmd, param, callback, error);
    }

    //   items

    public void OnBuyItem(int itemId, int count, Action callback, Action error = null) {
        SendItemRequest(13201, new Dictionary<string, object> (), itemId, count, 0, callback, error);
    }

    public void OnUseItem(int itemId, int count, Action callback, Action error = null) {
        SendItemRequest(13202, new Dictionary<string, object> (), itemId, count, 0, callback, error);
    }

    public void OnBuyAndUseItem(int itemId, int count, Action callback, Action error = null) {
        SendItemRequest(13203, new Dictionary<string, object> (), itemId, count, 0, callback, error);
    }

    /// <summary>
    /// "update_equipment_slot" tells the storage box to show its slots again.
    /// </summary>
    public void OnUnLockEquipmentSlot(int itemId, int count, int gold, Action callback) {
        SendItemRequest(13205, new Dictionary<string, object> (), itemId, count, gold, () => {
            SendNotification(new DefaultNotication("update_equipment_slot"));
            if (callback != null) {
                callback();
            }
        });
    }

    public void OnVIPPointItem(int itemId, int gold, int count, Action callback) {
        SendItemRequest(13107, new Dictionary<string, object> (), itemId, count, gold, callback);
    }

    public void OnVIPStartItem(int itemId, int gold, Action callback) {
        SendItemRequest(13108, new Dictionary<string, object> (), itemId, 1, gold, callback);
    }

    /// <summary>
    /// The peddler's goods in the city; the city's peddler flag follows them.
    /// </summary>
    public void GetPeddlerItems() {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<PeddlerItemsServerVO>(NetAPI.GAME_SERVER, 13204, param, (PeddlerItemsServerVO receive) => {
            MapMerchantProxy.Instance.cityItems = receive.list ?? new List<Dictionary<string, object>>();
            SendNotification(new DefaultNotication("update_city_peddler_flag"));
        });
    }

    //   player

    /// <summary>
    /// type 1 resets the hero's skills, 2 the monster skills.
    /// </summary>
    public void OnResetSkill(int type, int gold, Action callback) {
        var param = new Dictionary<string, object> ();
        param ["type"] = type;
        SendItemRequest(13104, param, type == 1 ? ItemProxy.ID_SKILL_RESET : ItemProxy.ID_MONSTER_SKILL_RESET, 1, gold, callback);
    }

    public void OnChangePlayerAvatar(int avatar, int gold, Action callback) {
        var param = new Dictionary<string, object> ();
        param ["avatar"] = avatar;
        SendItemRequest(13102, param, ItemProxy.ID_CHANGE_AVATAR, 1, gold, () => {
            PlayerProxy.Instance.sendAvatarChangeNotification();
            if (callback != null) {
                callback();
            }
        });
    }

    /// <summary>
    /// gold 0 uses the owned rename item; otherwise its price is paid.
    /// </summary>
    public void OnChangePlayerName(string name, int gold) {
        var param = new Dictionary<string, object> ();
        param ["name"] = name;
        SendItemRequest(13101, param, ItemProxy.ID_CHANGE_NAME, 1, gold, null);
    }

    /// <summary>
    /// Another player's details and equipment, shown in the player info window.
    /// </summary>
    public void OnGetOtherPlayerInfo(long playerId) {
        var param = new Dictionary<string, object> ();
        param ["player_id"] = playerId;
        GKNet.Instance.Send<OtherPlayerInfoServerVO>(NetAPI.GAME_SERVER, 13105, param, (OtherPlayerInfoServerVO receive) => {
            ApiPlayerInfoVO apivo = PlayerProxy.Instance.getOtherPlayerInfo(receive.player);
            if (receive.equip != null) {
                PlayerProxy.Instance.setOtherPlayerEquipInfo(apivo, receive.equip);
            }
            GKFrameManager.Instance.Show("playerinfoview_dialog", "player_info_view", apivo);
        });
    }

    public void InitVIPConfig() {
        var param = new Dictionary<string, object> ();
        SendPlayerRequest(13106, param, () => {
            SendNotification(new DefaultNotication("vip_worker_update"));
        });
    }

    /// <summary>
    /// Logs in again on a new link with the platform's login arguments; the server answers with
    /// the whole player.
    /// </summary>
    public void ReconnectGameServer(Action callback) {
        var param = GKPlatform.Instance.LineSvrArgs();
        param ["kid"] = GKGameVO.CurrentKid;
        GKNet.Instance.Send<ReceiveInitPlayerVO>(NetAPI.GAME_SERVER, 13110, param, (ReceiveInitPlayerVO receive) => {
            PlayerProxy.Instance.Seed(receive);
            if (callback != null) {
                callback();
            }
        });
    }

    /// <summary>
    /// Tells the server the game is back after a reconnect; the player comes back whole.
    /// </summary>
    public void SendReconnectProtocol() {
        var param = new Dictionary<string, object> ();
        param ["kid"] = GKGameVO.CurrentKid;
        GKNet.Instance.Send<ReceiveInitPlayerVO>(NetAPI.GAME_SERVER, 13111, param, (ReceiveInitPlayerVO receive) => {
            PlayerProxy.Instance.Seed(receive);
        });
    }

    //   city, troops and marches

    public void GetTroopSettingsList(Action<TroopSettingList> callback) {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<TroopSettingList>(NetAPI.GAME_SERVER, 13026, param, (TroopSettingList receive) => {
            if (callback != null) {
                callback(receive);
            }
        });
    }

    public void SetTroopSettingsList(int mode, Dictionary<int, int> troops, Action<TroopSettingList> callback) {
        var param = new Dictionary<string, object> ();
        var setting = new Dictionary<string, object> ();
        foreach (KeyValuePair<int, int> kv in troops) {
            setting [kv.Key.ToString()] = kv.Value;
        }
        param ["mode"] = mode;
        param ["troops"] = setting;
        GKNet.Instance.Send<TroopSettingList>(NetAPI.GAME_SERVER, 13027, param, (TroopSettingList receive) => {
            if (callback != null) {
                callback(receive);
            }
        });
    }

    /// <summary>
    /// The troops other players keep in the player's embassy.
    /// </summary>
    public void RequestGetReinforceList() {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<ReinforceListServerVO>(NetAPI.GAME_SERVER, 13033, param, (ReinforceListServerVO receive) => {
            SendNotification(new EmbassyNotification("UPDATE_REINFORCE_LIST", receive.list));
        });
    }

    /// <summary>
    /// Recalls the worker's march, with a recall item when itemId is set (0 for a free recall).
    /// </summary>
    public void OnMarchCallBack(Worker worker, int itemId, int count, int gold, Action callback) {
        var param = new Dictionary<string, object> ();
        param ["jw_id"] = worker.id;
        SendItemRequest(13034, param, itemId, count, gold, () => {
            SendNotification(new EmbassyNotification("RECALL_PLAYER_REINFORCE", worker.id));
            if (callback != null) {
                callback();
            }
        });
    }

    public void OnJobWorkerSpeedupByItems(Worker worker, int itemId, int count, int gold, Action callback, Action error = null) {
        var param = new Dictionary<string, object> ();
        param ["jw_id"] = worker.id;
        SendItemRequest(13035, param, itemId, count, gold, callback, error);
    }

    /// <summary>
    /// Builds a new building (level 0) on its slot, or upgrades one (13037), with the resources,
    /// or at once when gold is above 0. The building and its builder's job come back and are
    /// shown.
    /// </summary>
    public void OnBuildingCreate(BuildingVO building, int gold, Action callback = null) {
        var param = new Dictionary<string, object> ();
        param ["slot"] = building.slot;
        param ["type_id"] = building.type_id;
        SendBuildingRequest(13036, param, gold, callback);
    }

    public void OnBuildingUpgrade(BuildingVO building, int gold, Action callback = null) {
        var param = new Dictionary<string, object> ();
        param ["building_id"] = building.id;
        SendBuildingRequest(13037, param, gold, callback);
    }

    private void SendBuildingRequest(int cmd, Dictionary<string, object> param, int gold, Action callback) {
        param ["gold"] = gold;
        GKNet.Instance.Send<BuildingServerVO>(NetAPI.GAME_SERVER, cmd, param, (BuildingServerVO receive) => {
            SeedItemReply(receive);
            CityProxy.Instance.SeedBuilding(receive.building);
            if (callback != null) {
                callback();
            }
        });
    }

    /// <summary>
    /// jw_id is the job to replace, 0 for none. The reply's builder job takes the building down
    /// (it builds ground on the slot).
    /// </summary>
    public void OnBuildingDestruct(long jw_id, BuildingVO building) {
        var param = new Dictionary<string, object> ();
        param ["jw_id"] = jw_id;
        param ["building_id"] = building.id;
        SendPlayerRequest(13040, param, null);
    }

    public void OnFillUpDurability(long cityId, int gold, Action callback) {
        var param = new Dictionary<string, object> ();
        param ["city_id"] = cityId;
        SendItemRequest(13041, param, ItemProxy.ID_FILL_UP_DURABILITY, 1, gold, callback);
    }

    public void OnFillUpDefense(long cityId, int gold, Action callback, Action error = null) {
        var param = new Dictionary<string, object> ();
        param ["city_id"] = cityId;
        SendItemRequest(13042, param, ItemProxy.ID_FILL_UP_DEFENSE, 1, gold, callback, error);
    }

    /// <summary>
    /// extra is the third value the map gave with the cell.
    /// </summary>
    public void OnRelocateCity(long cityId, int x, int y, int itemId, int count, int gold, Action callback, int extra) {
        var param = new Dictionary<string, object> ();
        param ["city_id"] = cityId;
        param ["x"] = x;
        param ["y"] = y;
        param ["extra"] = extra;
        SendItemRequest(13043, param, itemId, count, gold, callback);
    }

    public void OnRandomRelocateCity(long cityId, int itemId, int count, int gold, Action callback) {
        var param = new Dictionary<string, object> ();
        param ["city_id"] = cityId;
        SendItemRequest(13044, param, itemId, count, gold, callback);
    }

    /// <summary>
    /// The nearest map cell holding an entity of that type (and level); -999 in both coordinates
    /// when there is none, null on a failed request.
    /// </summary>
    public void FindEntityCell(Action<int[]> callback, int type, int level = 0) {
        var param = new Dictionary<string, object> ();
        param ["type"] = type;
        param ["level"] = level;
        GKNet.Instance.Send1<FindEntityCellServerVO>(NetAPI.GAME_SERVER, 13045, param, (FindEntityCellServerVO receive) => {
            callback(new int[] { receive.x, receive.y });
        }, () => {
            callback(null);
        });
    }

    public void GetCaveMonsterInfo(int monsterId) {
        var param = new Dictionary<string, object> ();
        param ["monster_id"] = monsterId;
        GKNet.Instance.Send<object>(NetAPI.GAME_SERVER, 13046, param, (object receive) => {
            SendNotification(new Notification("update_cave_monster_info", receive));
        });
    }

    //   quests

    /// <summary>
    /// Claims a finished main quest; the quest list comes back with the rewards.
    /// </summary>
    public void OnAcceptTask(int missionId, Action callback, Action error) {
        var param = new Dictionary<string, object> ();
        param ["mission_id"] = missionId;
        GKNet.Instance.Send1<AcceptTaskServerVO>(NetAPI.GAME_SERVER, 13301, param, (AcceptTaskServerVO receive) => {
            SeedItemReply(receive);
            if (receive.tasks != null) {
                TaskProxy.Instance.updatePlayerTasks(receive.tasks);
            }
            if (callback != null) {
                callback();
            }
        }, error);
    }

    /// <summary>
    /// type is a TaskType: 1 alliance, 2 personal, 3 VIP quests.
    /// </summary>
    public void GetTimeTaskList(int type) {
        var param = new Dictionary<string, object> ();
        param ["type"] = type;
        GKNet.Instance.Send<TimeTaskListServerVO>(NetAPI.GAME_SERVER, 13302, param, (TimeTaskListServerVO receive) => {
            TaskProxy.Instance.updateTimeTaskRefreshTime(receive.refresh_time, type);
            TaskProxy.Instance.updatePlayerTimeTasks(receive.list, receive.gds_list, type);
        });
    }

    //   seven-day login

    public void OnGetCanClaimSevenDay(Action<GKView.SevenDaysViewVO> callback) {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<GKView.SevenDaysViewVO>(NetAPI.GAME_SERVER, 13405, param, (GKView.SevenDaysViewVO receive) => {
            SevenDaysLoginProxy.Instance.setSevenDaysLoginClaimed(receive.can_cliam);
            if (callback != null) {
                callback(receive);
            }
        });
    }

    public void OnGetSevenDaysList(NetIndicatorVO vo = null) {
        var param = new Dictionary<string, object> ();
        NetIndicatorManager.Instance.ShowIndicator(13405, vo);
        GKNet.Instance.Send<GKView.SevenDaysViewVO>(NetAPI.GAME_SERVER, 13405, param, (GKView.SevenDaysViewVO receive) => {
            SevenDaysLoginProxy.Instance.setSevenDaysLoginClaimed(receive.can_cliam);
            SendNotification(new SevenDaysNotification("UPDATE_SEVEN_DAY_LIST", receive));
        });
    }

    /// <summary>
    /// The callback runs before the rewards' items are applied, so it can measure what changed.
    /// </summary>
    public void OnClaimSevenDaysItem(int day, Action<ApiReceiveRewardsVO> callback, NetIndicatorVO vo = null) {
        var param = new Dictionary<string, object> ();
        param ["index"] = day + 1;
        NetIndicatorManager.Instance.ShowIndicator(13406, vo);
        GKNet.Instance.Send<ItemServerVO>(NetAPI.GAME_SERVER, 13406, param, (ItemServerVO receive) => {
            if (callback != null) {
                callback(receive.rewards);
            }
            SeedItemReply(receive);
        });
    }

    //   equipment, gems and materials

    /// <summary>
    /// The equipment the player owns, as items.
    /// </summary>
    public void OnEquipmentList(Action callback) {
        SendPlayerRequest(13501, new Dictionary<string, object> (), callback);
    }

    /// <summary>
    /// The equipment the player wears, for the player's power.
    /// </summary>
    public void OnEquipmentOnList() {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<EquipmentOnListServerVO>(NetAPI.GAME_SERVER, 13502, param, (EquipmentOnListServerVO receive) => {
            EquipProxy.Instance.onEquipmentPower = receive.power ?? new Dictionary<string, long> ();
        });
    }

    public void OnEquipOpenHole(long equipId, int index, int itemId, int gold, Action callback) {
        var param = new Dictionary<string, object> ();
        param ["equip_id"] = equipId;
        param ["index"] = index;
        SendItemRequest(13503, param, itemId, 1, gold, callback);
    }

    public void OnGemUnInlay(long equipId, int index, int itemId, int gold, Action callback) {
        var param = new Dictionary<string, object> ();
        param ["equip_id"] = equipId;
        param ["index"] = index;
        SendItemRequest(13504, param, itemId, 1, gold, callback);
    }

    /// <summary>
    /// Fuses count gems of gemId, with a lucky item when itemId is set. The reply's changed items
    /// go with "gem_combine_update", which plays the fuse on the open view.
    /// </summary>
    public void OnGemCombine(int gemId, int count, int itemId, int gold, NetIndicatorVO vo = null, Action callback = null, Action error = null) {
        var param = new Dictionary<string, object> ();
        param ["gem_id"] = gemId;
        param ["count"] = count;
        param ["item_type"] = itemId;
        param ["item_count"] = 1;
        param ["item_gold"] = gold;
        NetIndicatorManager.Instance.ShowIndicator(13506, vo);
        GKNet.Instance.Send1<ItemServerVO>(NetAPI.GAME_SERVER, 13506, param, (ItemServerVO receive) => {
            SeedItemReply(receive);
            SendNotification(new ItemNotication("gem_combine_update", receive.item));
            if (callback != null) {
                callback();
            }
        }, error);
    }

    public void OnMaterialCombine(int itemId, NetIndicatorVO vo = null) {
        var param = new Dictionary<string, object> ();
        NetIndicatorManager.Instance.ShowIndicator(13505, vo);
        SendItemRequest(13505, param, itemId, 1, 0, () => {
            SendNotification(new DefaultNotication("material_combine_update"));
        });
    }

    public void OnMaterialDecompose(int itemId, NetIndicatorVO vo = null) {
        var param = new Dictionary<string, object> ();
        NetIndicatorManager.Instance.ShowIndicator(13507, vo);
        SendItemRequest(13507, param, itemId, 1, 0, () => {
            SendNotification(new DefaultNotication("material_decompose_update"));
        });
    }

    //   payment and activities

    /// <summary>
    /// The packs on sale; PaymentProxy keeps them.
    /// </summary>
    public void OnIapList(Action callback, NetIndicatorVO vo = null) {
        var param = new Dictionary<string, object> ();
        NetIndicatorManager.Instance.ShowIndicator(13601, vo);
        GKNet.Instance.Send<IapListServerVO>(NetAPI.GAME_SERVER, 13601, param, (IapListServerVO receive) => {
            PaymentProxy.Instance.SeedIapList(receive);
            if (callback != null) {
                callback();
            }
        });
    }

    /// <summary>
    /// Has the server check a store receipt and deliver the pack. The error callback gets the
    /// server's error number.
    /// </summary>
    public void OnPayment(string receipt, int iap_id, string orderId, Action<IapGDS> callback, Action<int> error) {
        var param = new Dictionary<string, object> ();
        param ["receipt"] = receipt;
        param ["iap_id"] = iap_id;
        param ["order_id"] = orderId;
        GKNet.Instance.Send<PaymentServerVO>(NetAPI.GAME_SERVER, 13602, param, (PaymentServerVO receive) => {
            SeedItemReply(receive);
            if (callback != null) {
                callback(receive.iap_gds);
            }
        }, (ServerPacket.Error e) => {
            if (error != null) {
                error(e.error_no);
            }
        });
    }

    /// <summary>
    /// Picks up a payment the server delivered outside the game and tells the screens.
    /// </summary>
    public void OnReceivePaymentRefresh() {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<PaymentServerVO>(NetAPI.GAME_SERVER, 13603, param, (PaymentServerVO receive) => {
            SeedItemReply(receive);
            if (receive.iap_gds != null) {
                SendNotification(new IAPCompletedNotication("PURCHASE_COMPLETE", receive.iap_gds));
            }
        });
    }

    /// <summary>
    /// The running events; ActivityProxy keeps them before the callback reads them.
    /// </summary>
    public void OnGetActivityList(NetIndicatorVO vo = null, Action<List<ActivityVO>> callback = null) {
        var param = new Dictionary<string, object> ();
        NetIndicatorManager.Instance.ShowIndicator(13604, vo);
        GKNet.Instance.Send<ActivityListServerVO>(NetAPI.GAME_SERVER, 13604, param, (ActivityListServerVO receive) => {
            ActivityProxy.Instance.activities = receive.list;
            if (callback != null) {
                callback(receive.list);
            }
        });
    }

    public void OnGetActivityInfoInstant(int activityId, Action<Activity_PaymentDataVO> callback) {
        var param = new Dictionary<string, object> ();
        param ["activity_id"] = activityId;
        GKNet.Instance.Send<Activity_PaymentDataVO>(NetAPI.GAME_SERVER, 13605, param, (Activity_PaymentDataVO receive) => {
            if (callback != null) {
                callback(receive);
            }
        });
    }

    /// <summary>
    /// The gift offered for rating the game, null when there is none.
    /// </summary>
    public void GetPlayerEvaGift() {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<EvaGiftServerVO>(NetAPI.GAME_SERVER, 13606, param, (EvaGiftServerVO receive) => {
            EvaGiftProxy.Instance.giftVO = receive.gift;
        });
    }

    //   mail and chat

    /// <summary>
    /// Unread mail by message type, for the mail icon.
    /// </summary>
    public void InitMessageMaxId() {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<MessageCountServerVO>(NetAPI.GAME_SERVER, 13701, param, (MessageCountServerVO receive) => {
            MessageProxy.Instance.unreadCounts.Clear();
            if (receive.unread_count != null) {
                foreach (KeyValuePair<string, int> kv in receive.unread_count) {
                    MessageProxy.Instance.unreadCounts [Convert.ToInt32(kv.Key)] = kv.Value;
                }
            }
            SendNotification(new DefaultNotication("message_dowload"));
        });
    }

    /// <summary>
    /// Asks the server to send this player the messages of a chat channel (-1 for all); they
    /// come as pushes.
    /// </summary>
    public void OnAssignChatCache(int channel) {
        var param = new Dictionary<string, object> ();
        param ["type"] = channel;
        GKNet.Instance.Send<object>(NetAPI.GAME_SERVER, 13702, param, null);
    }

    /// <summary>
    /// target names the receiver of a private message, null for a channel. A broadcast costs an
    /// item, so the reply's items are applied.
    /// </summary>
    public void OnSendChatMessage(int type, string msg, string target, Action callback, Action error = null) {
        var param = new Dictionary<string, object> ();
        param ["type"] = type;
        param ["msg"] = msg;
        param ["target"] = target;
        SendPlayerRequest(13703, param, callback, error);
    }

    /// <summary>
    /// Marks a server notice as seen, so it is not sent again.
    /// </summary>
    public void ClearNotify(string notify) {
        var param = new Dictionary<string, object> ();
        param ["notify"] = notify;
        GKNet.Instance.Send<object>(NetAPI.GAME_SERVER, 13704, param, null);
    }

    //   world map

    /// <summary>
    /// The kingdoms of the world map, which ServerProxy keeps.
    /// </summary>
    public void OnGetServerList(Action callback) {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<ServerListServerVO>(NetAPI.GAME_SERVER, 13047, param, (ServerListServerVO receive) => {
            ServerProxy.Instance.servers = receive.list;
            callback();
        });
    }

    /// <summary>
    /// What stands on the cells of the map area (MapProxy.AREA_SIZE cells a side) at x, y of
    /// kingdom kid; MapProxy keeps them.
    /// </summary>
    public void OnGetMapArea(int x, int y, int kid) {
        var param = new Dictionary<string, object> ();
        param ["x"] = x;
        param ["y"] = y;
        param ["kid"] = kid;
        GKNet.Instance.Send<MapAreaServerVO>(NetAPI.GAME_SERVER, 13048, param, (MapAreaServerVO receive) => {
            MapProxy.Instance.SeedMapArea(x, y, kid, receive.list);
        });
    }

    //   other kingdoms

    /// <summary>
    /// The cross-kingdom event; isFirst is handed on to the chat channel it opens.
    /// </summary>
    public void GetCrossServerList(bool isFirst) {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<kvkCrossDataVO>(NetAPI.GAME_SERVER, 13901, param, (kvkCrossDataVO receive) => {
            CrossKVKProxy.Instance.SeedCrossServer(receive, isFirst);
        });
    }

    /// <summary>
    /// Moves the city to the event's kingdom; the game then starts again there.
    /// </summary>
    public void CrossToServer(int gold, Action callback) {
        SendItemRequest(13902, new Dictionary<string, object> (), ItemProxy.ID_CROSS_KINGDOM, 1, gold, () => {
            if (callback != null) {
                callback();
            }
            SendNotification(new DefaultNotication("restart_game"));
        });
    }

    /// <summary>
    /// Moves the city back home to x, y; the game then starts again there.
    /// </summary>
    public void CrossBackServer(int gold, int x, int y) {
        var param = new Dictionary<string, object> ();
        param ["x"] = x;
        param ["y"] = y;
        param ["gold"] = gold;
        SendPlayerRequest(13903, param, () => {
            SendNotification(new DefaultNotication("restart_game"));
        });
    }

    //   alliance

    /// <summary>
    /// The alliance's rallies for the hall of war; AllianceProxy keeps them.
    /// </summary>
    public void OnGetHallofwarRallyList(Action callback) {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<HallofwarRallyListServerVO>(NetAPI.GAME_SERVER, 16050, param, (HallofwarRallyListServerVO receive) => {
            AllianceProxy.Instance.warRallies = receive.list ?? new List<Dictionary<string, object>>();
            if (callback != null) {
                callback();
            }
        });
    }

    /// <summary>
    /// Opens a rally slot with a warrant; rallyCallback tells the rally screen.
    /// </summary>
    public void OnWarRallyUnlockSlot(int itemId, int count, long jobId, long marchId, int slot, int gold, Action rallyCallback, Action callback) {
        var param = new Dictionary<string, object> ();
        param ["jw_id"] = jobId;
        param ["march_id"] = marchId;
        param ["slot"] = slot;
        SendItemRequest(16051, param, itemId, count, gold, () => {
            if (rallyCallback != null) {
                rallyCallback();
            }
            if (callback != null) {
                callback();
            }
        });
    }

    /// <summary>
    /// Where the alliance's leader is, for the alliance relocation item.
    /// </summary>
    public void OnGetAllianceLeaderPos(Action callback) {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<AllianceLeaderPosServerVO>(NetAPI.GAME_SERVER, 16060, param, (AllianceLeaderPosServerVO receive) => {
            AllianceProxy.Instance.RecommendX = receive.x;
            AllianceProxy.Instance.RecommendY = receive.y;
            if (callback != null) {
                callback();
            }
        });
    }

    public void OnAddAllianceBuildingValue(AllianceBuildingVO building, int itemId, int count, int gold, Action callback) {
        var param = new Dictionary<string, object> ();
        param ["building_id"] = building.id;
        SendItemRequest(16070, param, itemId, count, gold, callback);
    }

    /// <summary>
    /// Opens a slot of the given type on an alliance building with a warrant.
    /// </summary>
    public void OnAllianceBuildingUnlockSlot(int itemId, int count, long buildingId, int slotType, int gold, Action rallyCallback, Action callback) {
        var param = new Dictionary<string, object> ();
        param ["building_id"] = buildingId;
        param ["slot_type"] = slotType;
        SendItemRequest(16071, param, itemId, count, gold, () => {
            if (rallyCallback != null) {
                rallyCallback();
            }
            if (callback != null) {
                callback();
            }
        });
    }

    /// <summary>
    /// Moves a placed alliance building to x, y, paying with the item or its price.
    /// </summary>
    public void RePlaceAllianceBuilding(AllianceBuildingVO building, long buildingId, int itemId, int count, int gold, int x, int y, Action callback) {
        var param = new Dictionary<string, object> ();
        param ["building_id"] = buildingId;
        param ["typeid"] = building.typeid;
        param ["x"] = x;
        param ["y"] = y;
        SendItemRequest(16072, param, itemId, count, gold, callback);
    }

    //   server pushes

    /// <summary>
    /// Registers what the server sends unasked on srv: notices, the player's changed state, rally
    /// news, a timed quest's change (its completion shows the quest toaster) and an enemy march
    /// towards the city setting out ("start") or ending (14005).
    /// </summary>
    public void ReceiveServerBroadCast(string srv) {
        GKNet.Instance.Listen<PushNoticeServerVO>(srv, 14001, (PushNoticeServerVO receive) => {
            SendNotification(new PushNoticeNotication(receive.type, receive.id, receive.args));
        });
        GKNet.Instance.Listen<ItemServerVO>(srv, 14002, (ItemServerVO receive) => {
            SeedItemReply(receive);
        });
        GKNet.Instance.Listen<RallyPushServerVO>(srv, 14003, (RallyPushServerVO receive) => {
            SendNotification(new RallyStatusNotication(receive.name, receive.text, receive.res_string));
            if (receive.name == "rally_defend_startNotification" || receive.name == "rally_defend_cancelNotification") {
                CityProxy.Instance.SetWarning(receive.name == "rally_defend_startNotification");
            }
        });
        GKNet.Instance.Listen<TimeTaskPushServerVO>(srv, 14004, (TimeTaskPushServerVO receive) => {
            TaskProxy.Instance.updatePlayerTimeTask(receive.task, receive.gds, receive.type);
            if (receive.task.status == (int)TaskStatus.COMPLETED) {
                AllianceTaskVO task = TaskProxy.Instance.getTimeTaskList(receive.type).Find(t => t.pos == receive.task.pos);
                // 0: no main quest; the toaster names the timed quest's kind.
                TaskProxy.Instance.showTaskCompleteToaster(0, task.isSpecialTask(), task.Gds.type);
            }
            SendNotification(new DefaultNotication("updateAllianceTaskListNotification"));
        });
        GKNet.Instance.Listen<WatchTowerAttackVO>(srv, 14005, (WatchTowerAttackVO receive) => {
            SendNotification(new WatchTowerNotification("update_watch_tower", receive));
            CityProxy.Instance.SetWarning(receive.attack_phase == "start");
        });
    }
}
