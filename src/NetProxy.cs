/*
 * Sends game-server requests for the wheel game, alliance titles, comments, membership and
 * settings, dragons and runes. Each method builds a string-keyed parameter dictionary and sends it
 * through GKNet.Instance to NetAPI.GAME_SERVER with a numeric code and a typed reply, then handles
 * the reply in a lambda. Most handlers write reply data into shared singleton proxies (ItemProxy,
 * PlayerProxy, AllianceProxy, DragonProxy, CityProxy) and may call an optional caller callback;
 * whether that callback runs before or after those writes varies by method. Six dragon methods
 * share code 13409 and differ only in the "action" value and the extra keys they send.
 */
using UnityEngine;
using System.Collections.Generic;
using SELSAVIO.Net;
using System;
using GKServer;
using SELSAVIO.MVC;
using SELSAVIO.I18N;

public partial class NetProxy : Proxy {

    /// <summary>
    /// Sends an empty parameter set and hands the reply to the callback unchanged, without touching
    /// any proxy state; with a null callback the reply is dropped.
    /// </summary>
    public void getWheelGameInfo(Action<WheelGameInfoVO> callback) {
        var param = new Dictionary<string, object> ();
        SELSAVIO.Net.GKNet.Instance.Send<WheelGameInfoVO> (NetAPI.GAME_SERVER, 13195, param, (WheelGameInfoVO receive) => {
            if (callback != null)
            {
                callback(receive);
            }
        });
    }

    /// <summary>
    /// Same shape and reply type as getWheelGameInfo, but sent with code 13198 instead of 13195.
    /// </summary>
    public void refreshWheelGameInfo(Action<WheelGameInfoVO> callback) {
        var param = new Dictionary<string, object> ();
        SELSAVIO.Net.GKNet.Instance.Send<WheelGameInfoVO> (NetAPI.GAME_SERVER, 13198, param, (WheelGameInfoVO receive) => {
            if (callback != null)
            {
                callback(receive);
            }
        });
    }

    /// <summary>
    /// Unlike the other wheel calls, uses Send1 and forwards the caller's error Action to the
    /// network layer, so the caller can react to a failed play.
    /// </summary>
    public void playWheelGame(Action<PlayWheelGameVO> callback, Action error) {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send1<PlayWheelGameVO> (NetAPI.GAME_SERVER, 13196, param, (PlayWheelGameVO receive) => {
            // Items are applied at once. Resources go through delaySeedResource with 3.0f, run as
            // a coroutine on MainGame.Instance, and the callback below is called right after that
            // coroutine is started, without waiting for it to finish.
            if (receive.item!=null) {
                ItemProxy.Instance.ChangePlayerItems(receive.item);
            }
            if (receive.player_resource!=null) {
                MainGame.Instance.StartCoroutine(PlayerProxy.Instance.delaySeedResource(receive.player_resource, 3.0f));
            }
            if (callback != null)
            {
                callback(receive);
            }
        }, error);
    }

    /// <summary>
    /// Items are applied the same way as in playWheelGame, but resources are seeded at once with
    /// SeedResource instead of through a delayed coroutine.
    /// </summary>
    public void activeWheelGame2ndJackpot(Action<ActiveWheelGame2ndJackpotVO> callback) {
        var param = new Dictionary<string, object> ();
        SELSAVIO.Net.GKNet.Instance.Send<ActiveWheelGame2ndJackpotVO> (NetAPI.GAME_SERVER, 13197, param, (ActiveWheelGame2ndJackpotVO receive) => {
            if (receive.item!=null) {
                ItemProxy.Instance.ChangePlayerItems(receive.item);
            }

            if (receive.player_resource!=null) {
                PlayerProxy.Instance.SeedResource(receive.player_resource);
            }

            if (callback != null)
            {
                callback(receive);
            }
        });
    }

    /// <summary>
    /// Sends the given his_id plus a fixed less_than of 1 on every call; the reply is forwarded to
    /// callBack unchanged.
    /// </summary>
    public void GetAllianceWarHistoryList(long his_id,Action<AllianceWarHistoryListVO> callBack) {
        var param = new Dictionary<string, object> ();
        param["his_id"] = his_id;
        param["less_than"] = 1;
        GKNet.Instance.Send<AllianceWarHistoryListVO> (NetAPI.GAME_SERVER, 16130, param, (AllianceWarHistoryListVO receive) => {
            if (callBack != null)
            {
                callBack(receive);
            }
        });
    }
    /// <summary>
    /// The reply's title_list replaces the alliance's titles through SeedTitleList before the toast
    /// and the "update_alliance_titles" notification, so any handler of that notification reads the
    /// new list.
    /// </summary>
    public void AppointAllianceTitle(long pid,int title)
    {
        var param = new Dictionary<string, object> ();
        param["title"] = title;
        param["target_id"] = pid;
        GKNet.Instance.Send<AllianceTitlesVO>(NetAPI.GAME_SERVER, 16018, param, (AllianceTitlesVO receive) => {
            AllianceProxy.Instance.alliance.SeedTitleList(receive.title_list);
            ToasterProxy.Instance.ShowToaster(I18n.T("toaster.appoint.success"), "common_tanhao");
            SendNotification(new DefaultNotication("update_alliance_titles"));
        });
    }

    /// <summary>
    /// Handles the reply exactly as AppointAllianceTitle does; only target_id is sent, and the
    /// toast uses a different text key.
    /// </summary>
    public void CancelAllianceTitle(long pid)
    {
        var param = new Dictionary<string, object> ();
        param["target_id"] =pid;
        GKNet.Instance.Send<AllianceTitlesVO>(NetAPI.GAME_SERVER, 16019, param, (AllianceTitlesVO receive) => {
            AllianceProxy.Instance.alliance.SeedTitleList(receive.title_list);
            ToasterProxy.Instance.ShowToaster(I18n.T("toaster.depose.success"), "common_tanhao");
            SendNotification(new DefaultNotication("update_alliance_titles"));
        });
    }

    //   dragon

    public void GetDragonInfo() {
        // Loads the dragon with no parameters; like every dragon reply here except SetDragonInfo
        // with REAR, it seeds with true as the second argument.
        GKNet.Instance.Send<GKServer.DragonVO>(NetAPI.GAME_SERVER, 13408, new Dictionary<string, object>(), (GKServer.DragonVO receive) => {
            DragonProxy.Instance.SeedDragon(receive.player_dragon, true);
        });
    }

    /// <summary>
    /// The whole reply object is passed to SeedDragonGift rather than one field of it.
    /// </summary>
    public void GetDragonGift() {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<DragonSevenDaysReward>(NetAPI.GAME_SERVER, 13410, param, (DragonSevenDaysReward receive) => {
            DragonProxy.Instance.SeedDragonGift(receive);
        });
    }

    /// <summary>
    /// The action is fixed at 15 and the worker id is sent under the key "jw_id" on the shared
    /// dragon code 13409.
    /// </summary>
    public void OnDragonStageCancel(long workerId) {
        var param = new Dictionary<string, object> ();
        param ["action"] = 15;
        param ["jw_id"] = workerId;
        GKNet.Instance.Send<GKServer.DragonVO>(NetAPI.GAME_SERVER, 13409, param, (GKServer.DragonVO receive) => {
            DragonProxy.Instance.SeedDragon(receive.player_dragon, true);
        });
    }
    /// <summary>
    /// The gold argument is sent under the key "gems". The reply seeds items first and then the
    /// dragon, and afterwards a branch on gold chooses the follow-up UI step.
    /// </summary>
    public void UpgradeDragon(int action, DragonVO dragon, int gold) {
        var param = new Dictionary<string, object> ();
        param ["action"] = action;
        param ["dragon_id"] = dragon.id;
        param ["gems"] = gold;

        GKNet.Instance.Send<GKServer.DragonVO>(NetAPI.GAME_SERVER, 13409, param, (GKServer.DragonVO receive) => {
         // Uses SeedPlayerItems, as UpgradeSkillStar does, where most other handlers in this class
         // call ChangePlayerItems.
         ItemProxy.Instance.SeedPlayerItems(receive.item);
            DragonProxy.Instance.SeedDragon(receive.player_dragon, true);
            // The confirm view gets the dragon object the caller passed in, not the one in the
            // reply. With gold 50 it opens OpenDragonUpgradeConfirm(dragon); with gold 0 or a
            // negative value it adds an upgrade push notification instead.
            if (gold > 0) {
            DragonProxy.Instance.OpenDragonUpgradeConfirm(dragon);
            } else {
                PushNotificationProxy.Instance.AddDragonUpgradeNotification();
            }
        });
    }
    /// <summary>
    /// Sends only action and dragon_id; the reply updates the dragon alone, with no item change.
    /// </summary>
    public void ConfirmUpgrade(int action, long dragonid) {
        var param = new Dictionary<string, object> ();
        param ["action"] = action;
        param ["dragon_id"] = dragonid;
        GKNet.Instance.Send<GKServer.DragonVO>(NetAPI.GAME_SERVER, 13409, param, (GKServer.DragonVO receive) => {
            DragonProxy.Instance.SeedDragon(receive.player_dragon, true);
        });
    }
		
    /// <summary>
    /// Sends skill_id alongside the action and dragon_id, and the reply refreshes both items and
    /// the dragon.
    /// </summary>
    public void UpgradeSkillStar(int action, int skillid, long dragonid) {
        var param = new Dictionary<string, object> ();
        param ["action"] = action;
        param ["skill_id"] = skillid;
        param ["dragon_id"] = dragonid;
        GKNet.Instance.Send<GKServer.DragonVO>(NetAPI.GAME_SERVER, 13409, param, (GKServer.DragonVO receive) => {
            ItemProxy.Instance.SeedPlayerItems(receive.item);
            DragonProxy.Instance.SeedDragon(receive.player_dragon, true);

        });
    }
    /// <summary>
    /// Sends gems and talent_id with the action. The reply seeds the dragon and then shows a
    /// success toast, and items are not updated here.
    /// </summary>
    public void UseDragonTalent(int action, int talentId ,long dragonid, int gold) {
        var param = new Dictionary<string, object> ();
        param ["action"] = action;
        param ["gems"] = gold;
        param ["talent_id"] = talentId;
        param ["dragon_id"] = dragonid;
        GKNet.Instance.Send<GKServer.DragonVO>(NetAPI.GAME_SERVER, 13409, param, (GKServer.DragonVO receive) => {
            DragonProxy.Instance.SeedDragon(receive.player_dragon, true);
            ToasterProxy.Instance.ShowToaster(SELSAVIO.I18N.I18n.T("toaster.usedragontalent.success"), "common_tanhao");
        });
    }

    /// <summary>
    /// Every argument after action is optional, and which of them reach the server depends on the
    /// action value.
    /// </summary>
    public void SetDragonInfo(int action, Action<ApiReceiveRewardsVO> callback = null, int itemType = 0, int itemCount = 0, int price = 0, Action itemCallBack = null, string dragonName = "", long dragonId = 0) {
        var param = new Dictionary<string, object> ();
        param ["action"] = action;
        // FEED and the two USE_*_INVENTORY actions send item_type, item_count and item_gold. The
        // two USE_*_INVENTORY actions also send dragon_id, and RENAME sends dragon_name. For any
        // other action these arguments are ignored.
        if (action == (int)DRAGON_ACTION.FEED || action == (int)DRAGON_ACTION.USE_EXP_INVENTORY || action == (int)DRAGON_ACTION.USE_STONE_INVENTORY) {
            param ["item_type"] = itemType;
            param ["item_count"] = itemCount;
            param ["item_gold"] = price;
            
        }

        // For USE_EXP_INVENTORY with itemType 2, itemCount 5, price 0 and dragonId 7, the
        // dictionary holds action, item_type 2, item_count 5, item_gold 0 and dragon_id 7. FEED
        // with the same values sends the same keys except dragon_id.
        if (action == (int)DRAGON_ACTION.USE_EXP_INVENTORY || action == (int)DRAGON_ACTION.USE_STONE_INVENTORY) {
            param ["dragon_id"] = dragonId ;

        }
        if (action == (int)DRAGON_ACTION.RENAME) {
            param ["dragon_name"] = dragonName;
        }
        
        GKNet.Instance.Send<GKServer.DragonVO>(NetAPI.GAME_SERVER, 13409, param, (GKServer.DragonVO receive) => {

            // The second argument is false only for REAR. Every other action passes true, as
            // the other dragon calls here do.
            DragonProxy.Instance.SeedDragon(receive.player_dragon, !(action == (int)DRAGON_ACTION.REAR));
         
            // CLAIM_TRAVEL_REWARD passes receive.rewards to the callback and then applies rewards.inventory.
            // Every other action passes null. The rewards inventory is applied only when a
            // callback is given, so a CLAIM_TRAVEL_REWARD call with no callback leaves those items
            // unapplied on the client.
            if (callback != null) {               
                callback(action == (int)DRAGON_ACTION.CLAIM_TRAVEL_REWARD ? receive.rewards : null);
                if (action == (int)DRAGON_ACTION.CLAIM_TRAVEL_REWARD) {
                    ItemProxy.Instance.ChangePlayerItems(receive.rewards.inventory);
                }
            }
       
            // receive.item is applied for every action, whether or not a callback was given, and
            // itemCallBack runs last, after both item updates.
            ItemProxy.Instance.ChangePlayerItems(receive.item);
            if (itemCallBack != null) {
            
            itemCallBack();
            }

        });
    }

    /// <summary>
    /// The day is turned into a one-based index: day 0 sends index 1 and day 6 sends index 7. The
    /// callback sees the rewards before their inventory is applied to ItemProxy.
    /// </summary>
    public void OnClaimDragonSevenDaysItem(int day, Action<ApiReceiveRewardsVO> callback) {

        var param = new Dictionary<string, object> ();
        param ["index"] = day + 1;
        GKNet.Instance.Send<DragonSevenDaysClaimServerVO>(NetAPI.GAME_SERVER, 13411, param, (DragonSevenDaysClaimServerVO receive) => {
            callback(receive.rewards);
            ItemProxy.Instance.ChangePlayerItems(receive.rewards.inventory);
        });       
    }



    /// <summary>
    /// The rune id is sent under the key "group_id". The player config is seeded before the
    /// callback runs, so the callback reads the updated config.
    /// </summary>
    public void OnActivePlayerRune(int runeId, Action callback) {
        var param = new Dictionary<string, object> ();
        param ["group_id"] = runeId;
        GKNet.Instance.Send<ActivePlayerRuneServerVO>(NetAPI.GAME_SERVER, 13802, param, (ActivePlayerRuneServerVO receive) => {
            PlayerProxy.Instance.SeedConfig(receive.player_config);
            callback();
        });
    }

    /// <summary>
    /// Only the reply's inventory is applied. No callback is taken, so the caller gets no signal
    /// when the request completes.
    /// </summary>
    public void OnRusePlayerRune(int runeID, int count) {
        var param = new Dictionary<string, object> ();
        param ["rune_id"] = runeID;
        param ["count"] = count;
        GKNet.Instance.Send<OpPlayerRuneServerVO>(NetAPI.GAME_SERVER, 13803, param, (OpPlayerRuneServerVO receive) => {
            ItemProxy.Instance.ChangePlayerItems(receive.inventory);

        });
    }

    /// <summary>
    /// Same parameters and reply handling as OnRusePlayerRune, sent with code 13804 instead of
    /// 13803.
    /// </summary>
    public void OnBreakPlayerRune(int runeID, int count) {
        var param = new Dictionary<string, object> ();
        param ["rune_id"] = runeID;
        param ["count"] = count;
        GKNet.Instance.Send<OpPlayerRuneServerVO>(NetAPI.GAME_SERVER, 13804, param, (OpPlayerRuneServerVO receive) => {
            ItemProxy.Instance.ChangePlayerItems(receive.inventory);

        });
    }

    /// <summary>
    /// Sends no parameters and uses the same reply type as OnJoinAlliance, but seeds only
    /// player_config from it before the optional callback.
    /// </summary>
    public void OnUpdateAllianceFirstState(Action callback) {
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<AllianceJoinResponseVO>(NetAPI.GAME_SERVER, 13109, param, (AllianceJoinResponseVO receive) => {
            PlayerProxy.Instance.SeedConfig(receive.player_config);
            if (callback != null) {
                callback();
            }
        });
    }

    public override void OnRemove() {
        
    }

    /// <summary>
    /// Compares the reply's wood, food, stone and ore with the current PlayerProxy values and adds
    /// a [resource type, gain] pair for each positive difference; unchanged or lower amounts are
    /// left out. With reply wood 1500 against current 1000 and food 800 against 900, the result is
    /// only {WOOD, 500}. The comparison uses live PlayerProxy values, so it yields gains only if it
    /// runs before those values are seeded from the same reply.
    /// </summary>
    private List<long []> gerResourceRewards(ApiResourceVO player_resource) { 
        List<long []> rewards = new List<long[]>();
        long ret = player_resource.wood - PlayerProxy.Instance.Wood;
        if (ret > 0) {
            rewards.Add(new long []{(long)ResourceConstants.WOOD,ret});
           
        }
        ret = player_resource.food - PlayerProxy.Instance.Food;

        if (ret > 0)
        {
            rewards.Add(new long[] { (long)ResourceConstants.FOOD, ret });
          
        }

        ret = player_resource.stone - PlayerProxy.Instance.Stone;


        if (ret > 0)
        {
            rewards.Add(new long[] { (long)ResourceConstants.STONE, ret });

        }
        ret = player_resource.ore - PlayerProxy.Instance.Ore;

        if (ret > 0)
        {
            rewards.Add(new long[] { (long)ResourceConstants.ORE, ret });

        }
         return rewards;  
    }


    /// <summary>
    /// The indicator is keyed by the request code and shown before sending, even when vo is null.
    /// The reply replaces CityProxy's comment list.
    /// </summary>
    public void OnGetAllianceCommentList(long allianceid,int Page=0, NetIndicatorVO vo = null) {
        var param = new Dictionary<string, object> ();
        param ["allianceid"] = allianceid;
        param ["page"] = Page;
        NetIndicatorManager.Instance.ShowIndicator (16040, vo);
        GKNet.Instance.Send<ApiAllianceCommentVo>(NetAPI.GAME_SERVER, 16040, param, (ApiAllianceCommentVo receive) => {
            CityProxy.Instance.SeedAllianceCommentList(receive);

        });
    }


    /// <summary>
    /// The callback runs before the reply is seeded, so callback code that reads CityProxy's
    /// comment list still sees the previous list.
    /// </summary>
    public void OnAddAllianceComment(long allianceid,string Content, Action callback = null, NetIndicatorVO vo = null) {

        var param = new Dictionary<string, object> ();
        param ["allianceid"] = allianceid;
        param ["content"] = Content;
        NetIndicatorManager.Instance.ShowIndicator (16041, vo);
        GKNet.Instance.Send<ApiAllianceCommentVo>(NetAPI.GAME_SERVER, 16041, param, (ApiAllianceCommentVo receive) => {
            if (callback != null) {
                callback();
            }
            CityProxy.Instance.SeedAllianceCommentList(receive);
        });
    }
    /// <summary>
    /// The reply is a single comment, seeded with SeedAllianceComment rather than replacing the
    /// whole list as the other two comment calls do.
    /// </summary>
    public void OnChangeAllianceComment(long allianceid,int number,int Attr,int Page, NetIndicatorVO vo = null)
    {
        var param = new Dictionary<string, object> ();
        param ["allianceid"] = allianceid;
        param ["number"] = number;
        param ["attr"] = Attr;
        param ["page"] = Page;
        NetIndicatorManager.Instance.ShowIndicator (16042, vo);
        GKNet.Instance.Send<AllianceCommentVO>(NetAPI.GAME_SERVER, 16042, param, (AllianceCommentVO receive) => {
            CityProxy.Instance.SeedAllianceComment(receive);
        });
    }

    /// <summary>
    /// The badge is sent under the key "icon". The new alliance is seeded with a null title list
    /// and zero counts, and player config follows before the optional callBack.
    /// </summary>
    public void OnCreateAlliance(string name,string tag ,string lang,string badge ,Action callBack) {
        var param = new Dictionary<string, object> ();
        param ["name"] = name;
        param ["tag"] = tag;
        param ["lang"] = lang;
        param ["icon"] = badge;
        GKNet.Instance.Send<CreateAllianceInfoVO>(NetAPI.GAME_SERVER, 16003, param, (CreateAllianceInfoVO receive) => {
            AllianceProxy.Instance.SeedAllianceVO(receive.alliance, null, 0, 0);
            PlayerProxy.Instance.SeedConfig(receive.player_config);
            if (callBack != null) {
                callBack();
            }
        });
    }

    /// <summary>
    /// If the reply's alliance id equals the player's own allianceID, the shared AllianceProxy is
    /// reseeded with titles and both counts, and that shared object is returned. Otherwise a
    /// standalone AllianceVO is built with -1 for both counts and AllianceProxy is left unchanged.
    /// With allianceID 42, a reply with id 42 returns the shared object, while id 7 returns the new
    /// one.
    /// </summary>
    public void OnGetAllianceInfo(long alliance_id ,Action<GKClient.AllianceVO> callBack = null) {
        var param = new Dictionary<string, object> ();
        param ["alliance_id"] = alliance_id;
        GKNet.Instance.Send<AllianceInfoResponseVO>(NetAPI.GAME_SERVER, 16002, param, (AllianceInfoResponseVO receive) => {
            GKClient.AllianceVO allianceV0 = null;
            if (PlayerProxy.Instance.allianceID == receive.alliance.id) {
                AllianceProxy.Instance.SeedAllianceVO(receive.alliance, receive.title_list, receive.apply_count, receive.comment_count);
                allianceV0 = AllianceProxy.Instance.alliance;
            } else {
                allianceV0 = new GKClient.AllianceVO ();
                allianceV0.Seed(receive.alliance, receive.title_list, -1, -1);
            }
            if (callBack != null) {
                callBack(allianceV0);
            }
           
        });
    }


    /// <summary>
    /// The indicator is shown only when vo is non-null, unlike the comment requests, which call
    /// ShowIndicator regardless.
    /// </summary>
    public void OnGetAllianceRecommentList(int page, string search, Action<AllianceRecommentResponseVO> callBack, NetIndicatorVO vo = null) {
      
        var param = new Dictionary<string, object> ();
        param ["page"] = page;
        param ["search"] = search;
        if (vo != null) {
            NetIndicatorManager.Instance.ShowIndicator(16001, vo);

        }
        GKNet.Instance.Send<AllianceRecommentResponseVO>(NetAPI.GAME_SERVER, 16001, param, (AllianceRecommentResponseVO receive) => {
            if (callBack != null) {
                callBack(receive);
            }
        });
    }
    /// <summary>
    /// A null list empties the existing dictionary in place instead of assigning null, so readers
    /// of AppliedDictionary get an empty collection; a non-null list replaces the reference.
    /// </summary>
    public void OnGetPlayerAllianceAppliedList(Action callBack) {
      
        var param = new Dictionary<string, object> ();
        GKNet.Instance.Send<PlayerAllianceAppliedResponseVO>(NetAPI.GAME_SERVER, 16023, param, (PlayerAllianceAppliedResponseVO receive) => {
            
            if (receive.list == null) {
                AllianceProxy.Instance.AppliedDictionary.Clear();
            } else {
                AllianceProxy.Instance.AppliedDictionary = receive.list;
            }
            if (callBack != null) {
                callBack();
            }
        });
    }
    /// <summary>
    /// Forwards the reply unchanged; any change to AppliedDictionary after cancelling is left to
    /// the caller.
    /// </summary>
    public void OnCancelAllianceApplied(long apply_id,  Action<CancelAllianceAppliedResponseVO> callBack) {
        var param = new Dictionary<string, object> ();
        param ["apply_id"] = apply_id;
        GKNet.Instance.Send<CancelAllianceAppliedResponseVO>(NetAPI.GAME_SERVER, 16024, param, (CancelAllianceAppliedResponseVO receive) => {
            if (callBack != null) {
                callBack(receive);
            }
        });
    }
    /// <summary>
    /// The only request here that passes an error handler to Send. The handler is empty, so on an
    /// error reply callBack is simply never called.
    /// </summary>
    public void OnGetAllianceMemberList(long alliance_id, Action<AllianceMemberResponseVO> callBack) {
       
        var param = new Dictionary<string, object> ();
        param ["alliance_id"] = alliance_id;
        GKNet.Instance.Send<AllianceMemberResponseVO>(NetAPI.GAME_SERVER, 16010, param, (AllianceMemberResponseVO receive) => {
            if (callBack != null) {
                callBack(receive);
            }
        }, (ServerPacket.Error error) => {
        });
    }

    /// <summary>
    /// Kick, promote, demote, transfer, apply-reply and join all forward the raw reply to callBack
    /// without updating any proxy, so applying the result locally is left to the caller.
    /// </summary>
    public void OnKickAllianceMember(long alliance_id, long target_id, Action<AllianceKickMemberResponseVO> callBack) {
        
        var param = new Dictionary<string, object> ();
        param ["alliance_id"] = alliance_id;
        param ["target_id"] = target_id;
        GKNet.Instance.Send<AllianceKickMemberResponseVO>(NetAPI.GAME_SERVER, 16011, param, (AllianceKickMemberResponseVO receive) => {
            if (callBack != null) {
                callBack(receive);
            }
        });
    }

    public void OnPromoteAllianceMember(long alliance_id, long target_id, Action<AlliancePromoteMemberResponseVO> callBack) {
        var param = new Dictionary<string, object> ();
        param ["alliance_id"] = alliance_id;
        param ["target_id"] = target_id;
        GKNet.Instance.Send<AlliancePromoteMemberResponseVO>(NetAPI.GAME_SERVER, 16012, param, (AlliancePromoteMemberResponseVO receive) => {
            if (callBack != null) {
                callBack(receive);
            }
        });
    }

    public void OnDemoteAllianceMember(long alliance_id, long target_id, Action<AllianceDemoteMemberResponseVO> callBack) {

        var param = new Dictionary<string, object> ();
        param ["alliance_id"] = alliance_id;
        param ["target_id"] = target_id;
        GKNet.Instance.Send<AllianceDemoteMemberResponseVO>(NetAPI.GAME_SERVER, 16013, param, (AllianceDemoteMemberResponseVO receive) => {
            if (callBack != null) {
                callBack(receive);
            }
        });
    }

    /// <summary>
    /// The new owner is sent under the key "to_id" rather than the "target_id" used by kick,
    /// promote and demote.
    /// </summary>
    public void OnTransferAllianceMember(long alliance_id, long to_id, Action<AllianceTransferResponseVO> callBack) {
       
        var param = new Dictionary<string, object> ();
        param ["alliance_id"] = alliance_id;
        param ["to_id"] = to_id;
        GKNet.Instance.Send<AllianceTransferResponseVO>(NetAPI.GAME_SERVER, 16015, param, (AllianceTransferResponseVO receive) => {
            if (callBack != null) {
                callBack(receive);
            }
        });
    }


    /// <summary>
    /// The status is sent exactly as given; no check is made on its value here.
    /// </summary>
    public void OnApplyAllianceMember(long apply_id, int status, Action<AllianceApplyReplyResponseVO> callBack) {
       
        var param = new Dictionary<string, object> ();
        param ["apply_id"] = apply_id;
        param ["status"] = status;
        GKNet.Instance.Send<AllianceApplyReplyResponseVO>(NetAPI.GAME_SERVER, 16022, param, (AllianceApplyReplyResponseVO receive) => {
            if (callBack != null) {
                callBack(receive);
            }
        });
    }


    public void OnJoinAlliance(long alliance_id, Action<AllianceJoinResponseVO> callBack) {
       
        var param = new Dictionary<string, object> ();
        param ["alliance_id"] = alliance_id;
        GKNet.Instance.Send<AllianceJoinResponseVO>(NetAPI.GAME_SERVER, 16021, param, (AllianceJoinResponseVO receive) => {
            if (callBack != null) {
                callBack(receive);
            }
        });
    }

    public void OnGetAllianceApplyList(long alliance_id, Action<AllianceApplyResponseVO> callBack) {
       
        var param = new Dictionary<string, object> ();
        param ["alliance_id"] = alliance_id;
        GKNet.Instance.Send<AllianceApplyResponseVO>(NetAPI.GAME_SERVER, 16020, param, (AllianceApplyResponseVO receive) => {
            if (callBack != null) {
                callBack(receive);
            }
            
        });
            
    }

    /// <summary>
    /// The parameters are built first, but the request is sent only if HasEnoughGold(gold, true)
    /// returns true; otherwise nothing is sent and the caller receives no signal. The reply reseeds
    /// the alliance with null titles and zero counts, then seeds resources, then shows a toast.
    /// </summary>
    public void OnChangeAllianceName(long alliance_id,int gold, string name) {
        var param = new Dictionary<string, object> ();
        param ["alliance_id"] = alliance_id;
        param ["name"] = name;
        param ["gold"] = gold;
        if (PlayerProxy.Instance.HasEnoughGold(gold, true)) {
            GKNet.Instance.Send<AllianceChangeVO>(NetAPI.GAME_SERVER, 16004, param, (AllianceChangeVO receive) => {
                AllianceProxy.Instance.SeedAllianceVO(receive.alliance, null, 0, 0);
                PlayerProxy.Instance.SeedResource(receive.player_resource);
                ToasterProxy.Instance.ShowToaster(I18n.T("toaster.changealliancename.ok"), "common_tanhao");
            });
        }
    }
    /// <summary>
    /// Follows the same gold check and reply handling as OnChangeAllianceName, sending tag on code
    /// 16005 with its own toast key.
    /// </summary>
    public void OnChangeAllianceTag(long alliance_id,int gold, string tag) {
        var param = new Dictionary<string, object> ();
        param ["alliance_id"] = alliance_id;
        param ["tag"] = tag;
        param ["gold"] = gold;
        if (PlayerProxy.Instance.HasEnoughGold(gold, true)) {
            GKNet.Instance.Send<AllianceChangeVO>(NetAPI.GAME_SERVER, 16005, param, (AllianceChangeVO receive) => {
                AllianceProxy.Instance.SeedAllianceVO(receive.alliance, null, 0, 0);
                PlayerProxy.Instance.SeedResource(receive.player_resource);
                ToasterProxy.Instance.ShowToaster(I18n.T("toaster.changealliancetag.ok"), "common_tanhao");
            });
        }
    }
    /// <summary>
    /// Same flow as OnChangeAllianceName; the badge goes under the key "icon", as in
    /// OnCreateAlliance.
    /// </summary>
    public void OnChangeAllianceBadge(long alliance_id,int gold, string badge) {
        var param = new Dictionary<string, object> ();
        param ["alliance_id"] = alliance_id;
        param ["icon"] = badge;
        param ["gold"] = gold;
        if (PlayerProxy.Instance.HasEnoughGold(gold, true)) {
            GKNet.Instance.Send<AllianceChangeVO>(NetAPI.GAME_SERVER, 16006, param, (AllianceChangeVO receive) => {
                AllianceProxy.Instance.SeedAllianceVO(receive.alliance, null, 0, 0);
                PlayerProxy.Instance.SeedResource(receive.player_resource);
                ToasterProxy.Instance.ShowToaster(I18n.T("toaster.changealliancebadge.ok"), "common_tanhao");
            });
        }
    }
    /// <summary>
    /// Takes no gold argument and makes no gold check, yet the reply still seeds player resources
    /// along with the alliance.
    /// </summary>
    public void OnChangeAllianceLanguage(long alliance_id,string lan) {
        var param = new Dictionary<string, object> ();
        param ["alliance_id"] = alliance_id;
        param ["lang"] = lan;
        GKNet.Instance.Send<AllianceChangeVO>(NetAPI.GAME_SERVER, 16009, param, (AllianceChangeVO receive) => {
            AllianceProxy.Instance.SeedAllianceVO(receive.alliance, null, 0, 0);
            PlayerProxy.Instance.SeedResource(receive.player_resource);
            ToasterProxy.Instance.ShowToaster(I18n.T("toaster.changealliancelan.ok"), "common_tanhao");
        });
    }

}
