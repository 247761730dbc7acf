/*
 * Keeps the client's copy of the player's dragon and its seven-day gift. It asks for them through
 * NetProxy and stores them when the responses come back to SeedDragon and SeedDragonGift, which
 * then send update notifications. Dragon actions go to SetDragonInfo as a DRAGON_ACTION code, with
 * zero, null or empty values in the arguments that action leaves unused. When the level rises
 * between two seeds, the upgrade-success dialog is opened, handed to an open dragon window, or
 * queued behind a player level-up.
 */
using System;
using SELSAVIO.MVC;
using GKServer;

public class DragonProxy : Proxy {
    public new const string NAME = "DragonProxy";

    /// <summary>
    /// Stays null until the first SeedDragon call, and SeedDragon treats null as a first load.
    /// </summary>
    private DragonVO _dragon;
    /// <summary>
    /// Stays null until a gift is seeded, and goes back to null after ResetDragonGift.
    /// </summary>
    private DragonGiftVO _dragonGift;

    public DragonProxy() : base(NAME, null) {
    }

    public static DragonProxy Instance {
        get {
            return Facade.Instance.RetrieveProxy(DragonProxy.NAME) as DragonProxy;
        }
    }

    public void GetDragonInfo() {
        NetProxy.Instance.GetDragonInfo();
    }

    public void GetDragonGift() {
        NetProxy.Instance.GetDragonGift();
    }

    public void SeedDragon(DragonInfoApi info, bool sendNoti = true) {
        bool isFirst = false;
        if (_dragon == null) {
            _dragon = new DragonVO();
            isFirst = true;
        }

        // The old level is read before Seed overwrites it. For example, going from 4 to info.level
        // 5 leads to the upgrade path, while an equal or lower level does nothing.
        var oldLevel = _dragon.level;
        _dragon.Seed(info);
        var newLevel = info.level;

        // The first seed never shows an upgrade, and the gift is only requested when the dragon is
        // already open.
        if (isFirst) {
            AddNotification();
            if (!_dragon.IsNotOpen) {
                GetDragonGift();
            }
        } else if (newLevel > oldLevel) {
            QuickWindow.instance.Hide();
            // If a dragon window is open, that window receives a notification to handle the
            // upgrade. Otherwise the dialog is opened directly.
            if (GKFrameManager.Instance.GKFrame.HasWindow("dragon_dialog") || GKFrameManager.Instance.GKFrame.HasWindow("dragon_prop_dialog")) {
                SendNotification(new DefaultNotication("open_dragon_upgradelevel"));
            } else {
                Instance.OpenDragonUpgradeLevel(Instance.Dragon);
            }
        }
        AddNotification();
        // Passing false refreshes the data without telling listeners.
        if (sendNoti) {
            SendNotification(new DefaultNotication("update_dragon_status"));
        }
    }

    public void StartDragonFTE() {
        // The guided sequence to the dragon starts only when a dragon exists but is not open yet
        // and the player's own FTE is finished.
        if (Dragon != null && Dragon.IsNotOpen && PlayerProxy.Instance.FTEComplete) {
            SendNotification(new DefaultNotication("goto_dragon_position_fte"));
        }
    }

    private void AddNotification() {
        PushNotificationProxy.Instance.AddDragonBornNotification();
    }

    public void SeedDragonGift(DragonSevenDaysReward reward) {
        // The existing gift object is kept and reseeded on later calls.
        if (_dragonGift == null) {
            _dragonGift = new DragonGiftVO();
        }
        _dragonGift.Seed(reward);
        SendNotification(new DefaultNotication("update_dragon_gift"));
    }

    public DragonVO Dragon {
        get {
            return this._dragon;
        }
    }

    public DragonGiftVO DragonGift {
        get {
            return this._dragonGift;
        }
    }

    public void ResetDragonGift() {
        _dragonGift = null;
    }

    public void OpenDragonEgg(Action callback) {
        NetProxy.Instance.SetDragonInfo((int)DRAGON_ACTION.REAR, delegate (ApiReceiveRewardsVO rewards) {
            if (callback != null)
                callback();
        }, 0, 0, 0, null, string.Empty, 0L);
    }

    public void StartEgg() {
        // Once incubation succeeds, the push notification is scheduled again and the gift is
        // requested.
        NetProxy.Instance.SetDragonInfo((int)DRAGON_ACTION.INCUBATE, delegate (ApiReceiveRewardsVO rewards) {
            AddNotification();
            GetDragonGift();
        }, 0, 0, 0, null, string.Empty, 0L);
    }

    public void Talk(Action callback = null) {
        NetProxy.Instance.SetDragonInfo((int)DRAGON_ACTION.TALK, delegate (ApiReceiveRewardsVO receive) {
            if (callback != null)
                callback();
        }, 0, 0, 0, null, string.Empty, 0L);
    }

    public void Stroke(Action callback = null) {
        NetProxy.Instance.SetDragonInfo((int)DRAGON_ACTION.TOUCH, delegate (ApiReceiveRewardsVO receive) {
            if (callback != null)
                callback();
        }, 0, 0, 0, null, string.Empty, 0L);
    }

    public void Traval(DragonVO dragon) {
        // There is no callback, so the result only arrives through later dragon updates.
        NetProxy.Instance.SetDragonInfo((int)DRAGON_ACTION.TRAVEL, null, 0, 0, 0, null, string.Empty, 0L);
    }

    public void FinishTraval(DragonVO dragon) {
        NetProxy.Instance.SetDragonInfo((int)DRAGON_ACTION.TRAVEL_STOP, null, 0, 0, 0, null, string.Empty, 0L);
    }

    public void UpgradeDragon(DragonVO dragon, int gold) {
        NetProxy.Instance.UpgradeDragon((int)DRAGON_ACTION.UPGRADE_STAGE, dragon, gold);
    }

    public void ConfirmUpgrade(long dragonId) {
        NetProxy.Instance.ConfirmUpgrade((int)DRAGON_ACTION.UPGRADE_STAGE_CONFIRM, dragonId);
    }

    public void UpgradeSkillStar(int skillId, long dragonId) {
        NetProxy.Instance.UpgradeSkillStar(14, skillId, dragonId);
    }

    public void UseDragonTalent(int talentId, long dragonId, int gold) {
        NetProxy.Instance.UseDragonTalent((int)DRAGON_ACTION.APPLY_TALENT, talentId, dragonId, gold);
    }

    public void ClaimTravalReward(DragonVO dragon, Action<ApiReceiveRewardsVO> callback) {
        // The caller's callback receives the reward data returned by the server.
        NetProxy.Instance.SetDragonInfo((int)DRAGON_ACTION.CLAIM_TRAVEL_REWARD, callback, 0, 0, 0, null, string.Empty, 0L);
    }

    public void OpenDragonDialog() {
        GKFrameManager.Instance.Show("dragon_dialog", "dragon_content", Dragon, "popbigwindow");
    }

    public void OpenDragonTraval() {
        GKFrameManager.Instance.Show("dragon_traval_dialog", "dragon_traval_confirm", Dragon, "popsmallwindow");
    }

    public void ChangeDragonName(string dragonName) {
        // The new name goes in the string slot, and every other argument is a placeholder.
        NetProxy.Instance.SetDragonInfo((int)DRAGON_ACTION.RENAME, null, 0, 0, 0, null, dragonName, 0L);
    }

    public void OnClaimDragonSevenDaysItem(int day, Action<ApiReceiveRewardsVO> callback, NetIndicatorVO vo = null) {
        // The indicator is shown before the request is sent.
        NetIndicatorManager.Instance.ShowIndicator(13411, vo);
        NetProxy.Instance.OnClaimDragonSevenDaysItem(day, (ApiReceiveRewardsVO rewards) => {
            callback(rewards);
        });
    }

    public void OpenDragonUpgradeConfirm(DragonVO dragon) {
        GKFrameManager.Instance.Show("dragon_stage_success_dialog", "dragon_stage_success", dragon, "smalldetailwindow");
        SendNotification(new DefaultNotication("hide_dragon_upgrade_buttoneffect"));
    }
    public void OpenDragonUpgradeLevel(DragonVO dragon) {
        // While a player level-up is being shown, the dragon entry is added to levelups to be
        // shown later instead of opening over it.
        if (PlayerProxy.Instance.isLevelUping) {
            PlayerProxy.Instance.levelups.Add(new LevelupData(LevelupData.LEVELUP_TYPE.Dragon, dragon));
        } else {
            GKFrameManager.Instance.Show("dragon_upgrade_success_dialog", "dragon_upgrade_success", dragon, "smalldetailwindow");
        }
    }
}
