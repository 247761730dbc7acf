/*
 * Connects the troop selection view to city, march and server data for one march target. On
 * creation it takes the MarchVO, computes the capacity cap and the distance, fills each troop's
 * recommended count and shows normal mode. After that, the view's events drive mode switches,
 * saving a setting and starting the march. Saved settings are fetched from the server the first
 * time a saved mode is opened and cached in settings, and each save replaces the cache with the
 * server's reply. An effect_update notification recomputes the cap and the recommendations and
 * reloads the view.
 */
using SELSAVIO;
using GKClient;
using GKView;
using System.Collections.Generic;
using UnityEngine;

public class SelectTroopListMediator : GKContentMediator
{
    public const string NAME = "SelectTroopListMediator";

    private MarchVO march;
    private int maxCapacity;
    private int length;
    /// <summary>
    /// Server copy of the two saved troop settings. It is null until the first saved mode is opened
    /// and is reset to null on each OnCreate.
    /// </summary>
    private GKServer.TroopSettingList settings;
    private List<TroopVO> troopList;

    /// <summary>
    /// Null when the view component is not a SelectTroopList; the server callbacks check it before
    /// touching the view.
    /// </summary>
    public SelectTroopList TroopList
    {
        get { return ViewComponent as SelectTroopList; }
    }

    public SelectTroopListMediator(object viewComponent)
        : base(NAME, viewComponent)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        this.TroopList.onMarchHandler += OnMarchHandler;
        this.TroopList.OnSwitchMarchModeHandler += OnSwitchModeHandler;
        this.TroopList.OnSaveTroopSettingHandler += OnSaveTroopSettingHandler;
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    protected override void OnCreate(object data)
    {
        // The open data must be a MarchVO. length is the distance from the city to the target cell
        // and is passed through to the view.
        march = data as MarchVO;
        maxCapacity = CityProxy.Instance.City.MaxMarchCapacity;

        length = march.mapCell.Distance(CityProxy.Instance.City.xCoord, CityProxy.Instance.City.yCoord);

        settings = null;
        InitTroopList();
        // Every opening starts in normal mode with the recommended counts.
        OnSwitchModeHandler(SelectTroopList.MarchMode.NORMAL);
        SoundManager.Instance.PlaySound("sfx_selecttroop", null, 0, false);
    }

    private void InitTroopList()
    {
        troopList = CityProxy.Instance.City.FindPlayerTroops();

        switch (march.marchType)
        {
            case MarchSubType.REINFORCE:
            case MarchSubType.RALLY_JOIN://參加集結只能選擇出伏兵上限司令數
                // Reinforcing or joining a rally is held to the target's reinforce limit; for
                // example, a city cap of 5000 and a limit of 2000 give 2000.
                maxCapacity = Mathf.Min(march.reinforceMax, maxCapacity);
                break;
        }
        UpdateRecommendedCount();
    }

    private void UpdateRecommendedCount()
    {
        // Troops are filled greedily in list order until the cap is reached. For example, a cap of
        // 1000 with counts of 600 and 700 recommends 600 and 400, and any later type gets 0.
        int capacity = 0;
        if (march.mapCell.isResource)
        {

            // For a resource cell, recommend is the amount of resource still to carry. When
            // FTEComplete is false it is fixed at 1000000.
            int total = march.mapCell.extraInfo.total;
            if (!PlayerProxy.Instance.FTEComplete)
            {
                total = 1000000;
            }
            int weight = PlayerProxy.Instance.GetResWeightByType(march.mapCell.obj_type);

            int recommend = total;
            foreach (TroopVO vo in troopList)
            {
                // troopTotal is how much of the resource this whole type can carry. If that is
                // more than remains, only enough troops are sent to carry the rest; for example,
                // weight 1, 3000 left and a load of 30 give ceil(3000 / 30) = 100.
                int troopTotal = Mathf.FloorToInt(vo.count * vo.Load / weight);

                if (recommend - troopTotal < 0)
                {
                    vo.recommendMarchCount = Mathf.CeilToInt(recommend * weight / vo.Load);
                    recommend = 0;
                }
                else
                {
                    vo.recommendMarchCount = vo.count;
                    recommend -= troopTotal;
                }
                // The capacity cap is applied after the resource limit, so here the recommended
                // count can only stay the same or shrink.
                if (capacity + vo.recommendMarchCount >= maxCapacity)
                {
                    vo.recommendMarchCount = maxCapacity - capacity;
                    capacity = maxCapacity;
                }
                else
                {
                    capacity += vo.recommendMarchCount;
                }
            }
        }
        else
        {
            foreach (TroopVO vo in troopList)
            {
                if (capacity + vo.count >= maxCapacity)
                {
                    vo.recommendMarchCount = maxCapacity - capacity;
                    capacity = maxCapacity;
                }
                else
                {
                    vo.recommendMarchCount = vo.count;
                    capacity += vo.recommendMarchCount;
                }
            }
        }
    }

    private void OnSwitchModeHandler(SelectTroopList.MarchMode mode, bool fromCancel = false)
    {
        switch (mode)
        {
            case SelectTroopList.MarchMode.NORMAL:
                switch (march.marchType)
                {
                    case MarchSubType.REINFORCE:
                        SetTitle(SELSAVIO.I18N.I18n.T("common.reinforce"));
                        break;
                    case MarchSubType.RALLY_STARTUP:
                    case MarchSubType.RALLY_JOIN:
                        SetTitle(SELSAVIO.I18N.I18n.T("common.rally"));
                        break;
                    default:
                        SetTitle(SELSAVIO.I18N.I18n.T("dialogs.march.title"));
                        break;
                }
                troopList = CityProxy.Instance.City.FindPlayerTroops();
                TroopList.SetData(troopList, length, maxCapacity, march.mapCell, march);
                break;
            case SelectTroopList.MarchMode.MODE1:
            case SelectTroopList.MarchMode.MODE2:
                Dictionary<string, object> d = new Dictionary<string, object>();
                // The title shows the mode's number, 1 or 2.
                d["pos"] = (int)mode;
                SetTitle(SELSAVIO.I18N.I18n.T("dialogs.march.queue.title", d));
                // Cached settings are reused; otherwise they are fetched with a loading indicator
                // over the list.
                if (settings != null)
                {
                    UpdateTroopSettingCount(mode, fromCancel);
                }
                else
                {
                    NetIndicatorManager.Instance.ShowIndicator(13026, new NetIndicatorVO
                    {
                        POS = INDICATOR_POS.LIST,
                        Mask = true,
                        trigger = TroopList.list.gameObject
                    });
                    NetProxy.Instance.GetTroopSettingsList(receive =>
                    {
                        // If the view is gone when the reply arrives, the reply is dropped and not
                        // cached.
                        if (TroopList != null)
                        {
                            NetIndicatorManager.Instance.HideIndicator(13026);
                            settings = receive;
                            UpdateTroopSettingCount(mode, fromCancel);
                        }
                    });
                }
                break;
        }
    }

    private void UpdateTroopSettingCount(SelectTroopList.MarchMode mode, bool fromCancel = false)
    {
        // Requires settings to be loaded. Each saved setting is keyed by the troop's type_id as
        // text.
        Dictionary<string, int> currentSetting = mode == SelectTroopList.MarchMode.MODE1 ? settings.troop_setting.setting_1 : settings.troop_setting.setting_2;
        bool isEnough = true;
        foreach (TroopVO vo in troopList)
        {
            if (currentSetting.ContainsKey(vo.type_id.ToString()))
            {
                vo.settingCount = currentSetting[vo.type_id.ToString()];
                // isEnough turns false when a saved count exceeds the troops owned, or, in the
                // check below, when a saved type is not owned at all.
                if (isEnough && vo.settingCount > vo.count)
                {
                    isEnough = false;
                }
            }
            else
            {
                vo.settingCount = 0;
            }
        }

        if (isEnough)
        {//check if there is do not have required troops but retain
            foreach (KeyValuePair<string, int> kv in currentSetting)
            {
                // Convert.ToInt32 throws a FormatException on a non-numeric key.
                int id = System.Convert.ToInt32(kv.Key);

                if (troopList.Find(t => t.type_id == id) == null)
                {
                    isEnough = false;
                    break;
                }
            }
        }

        // Troops with a saved count sort first, and TroopProxy's SortRules orders them within each
        // group.
        troopList.Sort((t1, t2) =>
        {

            if (t1.settingCount > 0 && t2.settingCount > 0 || t1.settingCount == 0 && t2.settingCount == 0)
            {
                return TroopProxy.Instance.SortRules(t1, t2);
            }
            else if (t1.settingCount == 0 && t2.settingCount > 0)
            {
                return 1;
            }
            else if (t1.settingCount > 0 && t2.settingCount == 0)
            {
                return -1;
            }
            return 0;
        });

        // A shortage raises an alert unless reached by cancelling an edit. The view also receives
        // isEnough and disables March.
        if (!isEnough && !fromCancel)
        {
            GKAlert.Show(SELSAVIO.I18N.I18n.T("warning.troopsetting.notenough"));
        }

        TroopList.SetData(troopList, length, maxCapacity, march.mapCell, march, isEnough);
    }

    private void OnMarchHandler(Dictionary<int, int> troops)
    {
        // CheckProtection supplies do_break_peaceshield, which is passed unchanged to CreateMarch.
        // The march is created only if the selection has troops and a march slot is free. On
        // success the selection and alliance windows close, and the map opens only for isJumpToMap
        // while in the city.
        System.Action<int> checkProctectAction = delegate (int do_break_peaceshield)
        {
            if (!MarchProxy.Instance.HaveTroops(troops))
            {//No troops
                GKAlert.Show(SELSAVIO.I18N.I18n.T("alert.notice.march.notroops"));
                return;
            }

            if (!MarchProxy.Instance.MarchWorkerFull())
            {
                MarchProxy.Instance.CreateMarch(march.mapCell, march.marchType, troops, do_break_peaceshield, null, march.rallyTime, march.targetJobId);
                GKFrameManager.Instance.Hide("selecttroops");
                GKFrameManager.Instance.Hide("alliance_dialog");
                GKFrameManager.Instance.Hide("joinallianceview_dialog");
                if (march.isJumpToMap && SceneProxy.Instance.inCity())
                {
                    SceneProxy.Instance.ChangeScene(SceneState.MAP);
                }
            }
            else
            {
                GKAlert.Show(SELSAVIO.I18N.I18n.T("alert.notice.marchslot.full"));
            }
        };

        // CheckPower runs first, and its callback chooses the protection-check flag: false for a
        // target in the player's own alliance, true otherwise.
        MarchProxy.Instance.CheckPower(march,
                () =>
                {
                    if (march.target_alliance_id > 0 && march.target_alliance_id == PlayerProxy.Instance.allianceID)
                    {//Alliance target.
                        MarchProxy.Instance.CheckProtection(march.mapCell, checkProctectAction, false);
                    }
                    else
                    {//Other target than alliance
                        MarchProxy.Instance.CheckProtection(march.mapCell, checkProctectAction, true);
                    }
                });
    }

    private void OnSaveTroopSettingHandler(SelectTroopList.MarchMode mode, List<TroopVO> troops, Dictionary<int, int> troopNum)
    {
        // The mode number is the server's setting slot. The reply replaces the cache and refreshes
        // the view, which shows the shortage alert if it applies.
        NetProxy.Instance.SetTroopSettingsList((int)mode, troopNum, receive =>
        {
            if (TroopList != null)
            {
                settings = receive;
                UpdateTroopSettingCount(mode);
                ToasterProxy.Instance.ShowToaster(SELSAVIO.I18N.I18n.T("toaster.setingformation.success"), "common_tanhao", 0f);
            }
        });
    }

    public override IDictionary<string, System.Action<SELSAVIO.MVC.INotification>> ListNotificationInterests()
    {
        Dictionary<string, System.Action<SELSAVIO.MVC.INotification>> dictionary =
            new Dictionary<string, System.Action<SELSAVIO.MVC.INotification>>();
        dictionary.Add("effect_update", UpdateMarchCapacity);
        return dictionary;
    }

    // we need to refresh the maxCapacity, if buff of marchCapacity been changed.
    private void UpdateMarchCapacity(SELSAVIO.MVC.INotification noti)
    {
        // Skipped while the view is missing or hidden. The cap is clamped as in InitTroopList, and
        // SetData then resets the selection and leaves edit mode.
        if (TroopList == null || !TroopList.gameObject.activeSelf)
        {
            return;
        }

        maxCapacity = CityProxy.Instance.City.MaxMarchCapacity;
        switch (march.marchType)
        {
            case MarchSubType.REINFORCE:
                maxCapacity = Mathf.Min(march.reinforceMax, maxCapacity);
                break;
            case MarchSubType.RALLY_STARTUP:
            case MarchSubType.RALLY_JOIN:
                if (march.marchType == MarchSubType.RALLY_JOIN)
                {
                    maxCapacity = Mathf.Min(march.reinforceMax, maxCapacity);
                }
                break;
        }
        UpdateRecommendedCount();
        TroopList.SetData(troopList, length, maxCapacity, march.mapCell, march);
    }
}
