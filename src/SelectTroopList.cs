/*
 * Shows the player's troops two per row and keeps a selected count per troop type, which drives
 * the troop total, load, march time and the March button. The mediator feeds it through SetData,
 * which rebuilds the selection from each troop's recommended count in normal mode, or from its
 * saved setting count in the two saved modes, and then refreshes every label. Row items report
 * edits back through UpdateSelectTotal, which clamps the request and re-renders. Marching, saving
 * a setting and switching mode are raised as events for the mediator, which answers mode switches
 * and saves by calling SetData again.
 */
using System.Collections.Generic;
using System.Linq;
using SELSAVIO;
using SELSAVIO.MVC;
using GKClient;
using GKView;
using UnityEngine;

[ContentID("selecttrooplist")]
[RegisterAttribute(typeof(SelectTroopListMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class SelectTroopList : GKContent
{
    public UILabel lblTroop;
    public UILabel lblTroopNum;
    public GameObject lblRallyObj;
    public UILabel lblRallyTitle;
    public UILabel lblRallyTime;
    public UILabel lblPower;
    public UILabel lblPowerNum;
    public UISprite ico_res;
    public GKListView list;
    public DoubleSelectTroopListItem itemPrefab;
    public GameObject emptyWarning;
    public UILabel lblEmptyWarning;
    public UIButton btnQuickSelect;
    public UILabel lblQuickSelect;
    public UIButton btnMarch;
    public UILabel lblMarch;
    public UISprite timeContainer;
    public UILabel lblTime;
    public UISprite icoTime;

    public UIToggle mode1;
    public UIToggle mode2;
    public UIButton btnLock1;
    public UIButton btnLock2;
    public UISprite imgEditStar;

    /// <summary>
    /// Upper bound on the selected total; SetData replaces the initial int.MaxValue and clamps a
    /// negative value to 0.
    /// </summary>
    public int maxCapacity = int.MaxValue;

    /// <summary>
    /// Raised with the selectTroop field itself, keyed by troop type_id, when the player marches.
    /// </summary>
    public event System.Action<Dictionary<int, int>> onMarchHandler;
    /// <summary>
    /// Raised with the new mode and a flag that is true only when the switch comes from cancelling
    /// an edit, which the mediator uses to skip its shortage alert.
    /// </summary>
    public event System.Action<MarchMode, bool> OnSwitchMarchModeHandler;
    public event System.Action<MarchMode, List<TroopVO>, Dictionary<int, int>> OnSaveTroopSettingHandler;

    private List<TroopVO> troops;
    private int length;
    private MapCellVO mapCell;

    /// <summary>
    /// Selected count per troop type_id. ResetSelectTroop gives every current troop a key, which
    /// UpdateTroopInfo, GetMarchLoad, GetMarchTime and the row setup rely on because they index it
    /// directly.
    /// </summary>
    private Dictionary<int, int> selectTroop = new Dictionary<int, int>();
    /// <summary>
    /// A negative stored total reads as 0. UpdateTroopInfo refreshes it from selectTroop, and
    /// UpdateSelectTotal reads it to find the room left under the cap.
    /// </summary>
    private int selectTotal
    {
        get { return _selectTotal < 0 ? 0 : _selectTotal; }
        set { _selectTotal = value; }
    }
    /// <summary>
    /// Normal-mode quick-select toggle: true means the next press clears all counts, and false
    /// means it restores the recommended counts.
    /// </summary>
    private bool isClear = true;
    private int _selectTotal;

    private MarchVO marchVO;
    private MarchMode currentMode = MarchMode.NORMAL;

    /// <summary>
    /// Set explicitly because EditMode.ON is the enum's first value, so a default EditMode would be
    /// ON.
    /// </summary>
    private EditMode currentEditMode = EditMode.OFF;

    public void Awake()
    {
        // Wired in Awake so the callbacks are in place before SetData triggers ReloadData.
        list.itemForRowAtIndexPath = ItemForRowAtIndexPath;
        list.numOfRows = GetTotalNum;
    }

    public void SetData(List<TroopVO> troops, int length, int maxCapacity, MapCellVO mapCell, MarchVO marchVO, bool isEnough = true)
    {
        // Mode1, Mode2 and OnQuickSelect set currentMode before the mediator calls back. In a
        // saved mode the passed cap is therefore replaced by the city's full march capacity, and a
        // reinforce limit passed in is not applied.
        if (currentMode != MarchMode.NORMAL) maxCapacity = CityProxy.Instance.City.MaxMarchCapacity;
        this.troops = troops;
        this.length = length;
        this.maxCapacity = maxCapacity < 0 ? 0 : maxCapacity;
        this.mapCell = mapCell;
        // Each data load leaves edit mode, resets the quick-select toggle and hides the edit star.
        currentEditMode = EditMode.OFF;
        isClear = true;
        imgEditStar.gameObject.SetActive(false);

        this.marchVO = marchVO;
        InitUI();
        // Fills selectTroop from recommended or saved counts, which also recomputes the totals and
        // the March button state.
        ResetSelectTroop(false);
        UpdateButtonState();

        // Normal mode sums the recommended counts and saved modes sum the saved counts. For
        // example, saved counts of 600 and 500 against a cap of 1000 give 1100, which keeps March
        // disabled.
        int total = 0;
        if (currentMode == MarchMode.NORMAL)
            total = troops.Sum(t => t.recommendMarchCount);
        else
            total = troops.Sum(t => t.settingCount);

        // Placed last so it overrides the enable that UpdateTroopInfo applies to a selection within
        // the cap and the troops owned.
        if (!isEnough || total > maxCapacity)
        {
            Utils.disabledButton(btnMarch);
        }
    }

    private void InitUI()
    {
        lblTroop.text = SELSAVIO.I18N.I18n.T("common.troop") + ": ";
        // The rally time row applies only when starting or joining a rally.
        switch (marchVO.marchType)
        {
            case MarchSubType.RALLY_STARTUP:
            case MarchSubType.RALLY_JOIN:
                {
                    SetRallyInfo(true, marchVO.rallyTime);
                }
                break;
            default:
                {
                    SetRallyInfo(false, 0);
                }
                break;
        }
        lblPower.text = SELSAVIO.I18N.I18n.T("common.load") + ": ";

        // With a resource icon the load number sits at x 941 to leave room for it; without one it
        // moves left to 900.
        string mapIconName = mapCell.objTypeSpriteName;
        if (!string.IsNullOrEmpty(mapIconName))
        {
            lblPowerNum.transform.localPosition = new Vector3(941f, -57f, 0f);
            ico_res.gameObject.SetActive(true);
            ico_res.spriteName = mapCell.objTypeSpriteName;
        }
        else
        {
            lblPowerNum.transform.localPosition = new Vector3(900f, -57f, 0f);
            ico_res.gameObject.SetActive(false);
        }
        //If no troop
        lblEmptyWarning.text = SELSAVIO.I18N.I18n.T("dialog.empty.march");
        // With no troops the list is hidden and both quick select and March are disabled.
        // Otherwise quick select is enabled and the March state is left to UpdateTroopInfo.
        if (troops.Count > 0)
        {
            emptyWarning.SetActive(false);
            if (lblEmptyWarning != null)
            {
                lblEmptyWarning.gameObject.SetActive(false);
            }
            list.gameObject.SetActive(true);
            Utils.enabledButton(btnQuickSelect);
        }
        else
        {
            emptyWarning.SetActive(true);
            if (lblEmptyWarning != null)
            {
                lblEmptyWarning.gameObject.SetActive(true);
            }
            list.gameObject.SetActive(false);
            Utils.disabledButton(btnQuickSelect);
            Utils.disabledButton(btnMarch);
        }

        CityProxy cityProxy = Facade.Instance.RetrieveProxy("CityProxy") as CityProxy;
        // First throws InvalidOperationException if no building has type_name "castle", so the
        // city must contain one.
        BuildingVO castle = cityProxy.City.Buildings.First(arg => arg.type_name == "castle");
        int clevel = castle.level;
        // Castle level gates the saved modes. Below 10 both show lock buttons, 10 to 14 unlocks
        // mode 1 only, and 15 or above unlocks both. OnAlertMode1 and OnAlertMode2 quote the same
        // levels.
        if (clevel >= 10 && clevel < 15)
        {
            btnLock1.gameObject.SetActive(false);
            mode1.gameObject.SetActive(true);
            btnLock2.gameObject.SetActive(true);
            mode2.gameObject.SetActive(false);
        }
        else if (clevel >= 15)
        {
            btnLock1.gameObject.SetActive(false);
            mode1.gameObject.SetActive(true);
            btnLock2.gameObject.SetActive(false);
            mode2.gameObject.SetActive(true);
        }
        else
        {
            btnLock1.gameObject.SetActive(true);
            mode1.gameObject.SetActive(false);
            btnLock2.gameObject.SetActive(true);
            mode2.gameObject.SetActive(false);
        }
    }

    private void SetRallyInfo(bool isRally, int minutes)
    {
        // The rally row is shown only for a rally whose minutes have an entry in rallyTimeMaping;
        // any other value hides it even during a rally.
        bool exist = AllianceVO.rallyTimeMaping.ContainsKey(minutes);
        lblRallyObj.SetActive(isRally && exist);
        if (isRally && exist)
        {
            lblRallyTitle.text = SELSAVIO.I18N.I18n.T("common.rallytime.title") + ": ";
            lblRallyTime.text = AllianceVO.rallyTimeMaping[minutes];
            Utils.ConnectLabel(lblRallyTitle, lblRallyTime);
        }
    }

    private void ResetSelectTroop(bool resetToZero)
    {
        // Cleared and rebuilt so the dictionary holds exactly the current troops' type_ids. If two
        // troops share a type_id, the later troop's count wins.
        selectTroop.Clear();
        foreach (TroopVO vo in troops)
        {
            if (resetToZero)
            {
                selectTroop[vo.type_id] = 0;
            }
            else
            {
                selectTroop[vo.type_id] = currentMode == MarchMode.NORMAL ? vo.recommendMarchCount : vo.settingCount;
            }
        }
        UpdateTroopInfo();
    }

    private void UpdateTroopInfo()
    {
        selectTotal = GetSelectTotal();

        // NGUI colour tag that marks the total when it exceeds the cap. With a march capacity
        // buff, the cap is also shown in its own colour.
        string overMarchlimitcolor = string.Empty;
        if (selectTotal > maxCapacity)
        {
            overMarchlimitcolor = "[9D1E00]";
        }

        if (CityProxy.Instance.City.HaveMarchCapacityBuff)
        {
            lblTroopNum.text = overMarchlimitcolor + ExtraMethods.FormatWithComma(selectTotal) + "[-]/" + "[66ff71]" + ExtraMethods.FormatWithComma(maxCapacity);
        }
        else
        {
            lblTroopNum.text = overMarchlimitcolor + ExtraMethods.FormatWithComma(selectTotal) + "[-]/" + ExtraMethods.FormatWithComma(maxCapacity);
        }

        lblPowerNum.text = GetMarchLoad();
        lblTime.text = Formatter.FormatTime(GetMarchTime(), false);
        Utils.ConnectLabelAndIco(timeContainer.width, icoTime, lblTime);

        // March is enabled only for a non-empty selection within the cap in which no type exceeds
        // the troops owned. For example, a cap of 1000 with 600 and 500 selected gives 1100 and
        // disables it.
        if (selectTotal > 0 && selectTotal <= maxCapacity && troops.All(t => selectTroop[t.type_id] <= t.count))
        {
            Utils.enabledButton(btnMarch);
        }
        else
        {
            Utils.disabledButton(btnMarch);
        }
        // Reloads the rows so each item shows the counts now held in selectTroop.
        list.ReloadData();
    }

    private int GetSelectTotal()
    {
        int total = 0;
        foreach (KeyValuePair<int, int> pair in selectTroop)
        {
            total += pair.Value;
        }
        return total;
    }

    private string GetMarchLoad()
    {
        float total = 0;
        // For a resource cell the load is divided by the resource weight. For example, a load of
        // 10 per troop, 100 troops and a weight of 5 give 200. The sum is floored before
        // formatting.
        if (mapCell.isResource)
        {
            int weight = PlayerProxy.Instance.GetResWeightByType(mapCell.obj_type);
            foreach (TroopVO vo in troops)
            {
                total += vo.Load * selectTroop[vo.type_id] / weight;
            }
        }
        else
        {

            foreach (TroopVO vo in troops)
            {
                total += vo.Load * selectTroop[vo.type_id];
            }
        }
        return Mathf.FloorToInt(total).FormatWithComma();
    }

    private int GetMarchTime()
    {
        if (troops == null)
        {
            return 0;
        }

        // Only types with a positive selected count are passed on, so unselected types do not
        // affect the march time.
        List<TroopVO> selectedTroops = new List<TroopVO>();
        foreach (TroopVO vo in troops)
        {
            if (selectTroop[vo.type_id] > 0)
            {
                selectedTroops.Add(vo);
            }
        }

        return MarchProxy.Instance.GetTroopMarchTime(mapCell, selectedTroops, (int)marchVO.marchType);
    }

    private void UpdateButtonState()
    {
        switch (marchVO.marchType)
        {
            // Reinforcing an alliance building is labelled as a plain march.
            case MarchSubType.REINFORCE:
                if (mapCell.isAllianceBuilding)
                {
                    lblMarch.text = SELSAVIO.I18N.I18n.T("common.march");
                }
                else
                {
                    lblMarch.text = SELSAVIO.I18N.I18n.T("common.reinforce");
                }
                break;
            default:
                lblMarch.text = SELSAVIO.I18N.I18n.T("common.march");
                break;
        }

        // The time row and the label position are restored here first. Edit mode below hides the
        // time and moves the label down to y 14 for the save caption.
        icoTime.gameObject.SetActive(true);
        lblTime.gameObject.SetActive(true);
        lblMarch.transform.localPosition = new Vector3(0, 30, 0);

        switch (currentMode)
        {
            case MarchMode.NORMAL:
                lblQuickSelect.text = SELSAVIO.I18N.I18n.T("common.quickselect");
                break;
            // In a saved mode quick select is always enabled, even after InitUI disabled it for an
            // empty list, because it becomes cancel or return.
            default:
                Utils.enabledButton(btnQuickSelect);
                switch (currentEditMode)
                {
                    case EditMode.ON:
                        lblQuickSelect.text = SELSAVIO.I18N.I18n.T("common.cancel");
                        icoTime.gameObject.SetActive(false);
                        lblTime.gameObject.SetActive(false);
                        lblMarch.transform.localPosition = new Vector3(0, 14, 0);
                        lblMarch.text = SELSAVIO.I18N.I18n.T("common.save");
                        break;
                    default:
                        lblQuickSelect.text = SELSAVIO.I18N.I18n.T("common.return");
                        break;
                }
                break;
        }

        // The toggles mirror currentMode, so both are off in normal mode.
        mode1.value = currentMode == MarchMode.MODE1 ? true : false;
        mode2.value = currentMode == MarchMode.MODE2 ? true : false;
    }

    private IListItem ItemForRowAtIndexPath(GKListView listView, int index)
    {
        // Reused items keep the handlers set when they were created, so handlers are wired only on
        // new items.
        DoubleSelectTroopListItem item = listView.DequeueReusableItem(DoubleSelectTroopListItem.TypeName) as DoubleSelectTroopListItem;
        if (item == null)
        {
            item = listView.CreateNewItem(itemPrefab) as DoubleSelectTroopListItem;
            item.leftItem.UpdateSelectTotal = UpdateSelectTotal;
            item.leftItem.enterEditModeHandler = EnterEditMode;
            item.leftItem.exitEditModeHandler = ExitEditMode;
            item.rightItem.UpdateSelectTotal = UpdateSelectTotal;
            item.rightItem.enterEditModeHandler = EnterEditMode;
            item.rightItem.exitEditModeHandler = ExitEditMode;
        }
        item.Visible = true;

        // Each row holds two troops: row i shows troops 2i and 2i+1. With 5 troops there are 3
        // rows, and the right slot of row 2 is hidden.
        int count = Mathf.CeilToInt(this.troops.Count / 2f);

        // A row at or past the row count is returned without new data.
        if (index < count)
        {
            int leftIndex = index * 2;
            item.leftItem.SetData(troops[leftIndex], selectTroop[troops[leftIndex].type_id], currentMode);
            int rightIndex = index * 2 + 1;
            bool visibility = rightIndex < this.troops.Count;
            if (visibility)
            {
                item.rightItem.SetData(troops[rightIndex], selectTroop[troops[rightIndex].type_id], currentMode);
            }
            item.rightItem.gameObject.SetActive(visibility);
        }
        return item;
    }

    private int GetTotalNum(GKListView listView)
    {
        // Rows needed at two troops per row, or 0 before any troops are set.
        return troops == null ? 0 : Mathf.CeilToInt(this.troops.Count / 2f);
    }

    public void onAdd()
    {
        // Opens the get-and-use item window for the three march capacity items named by these IDs.
        GetAndUseItemData data = new GetAndUseItemData(
            itemIDs: new int[] { ItemProxy.ID_ADD_MARCH_MAX_25P_4H, ItemProxy.ID_ADD_MARCH_MAX_50P_4H, ItemProxy.ID_ADD_MARCH_MAX_75P_4H },
            findWays: null,
            title: string.Empty,
            onChecked: null,
            onMapResponse: null,
            onItemResponse: null,
            isJump: true,
            successMsg: null
            );
        QuickWindow.instance.Show("getanduse_item_content", data);
    }

    public void OnQuickSelect()
    {
        // In normal mode quick select alternates: the first press after SetData zeroes every
        // count, and the next restores the recommended counts.
        if (currentMode == MarchMode.NORMAL)
        {
            if (isClear)
            {
                ResetSelectTroop(true);
                isClear = false;
            }
            else
            {
                ResetSelectTroop(false);
                isClear = true;
            }
        }
        else
        {
            // In a saved mode, quick select either cancels editing, asking the mediator to reload
            // the saved counts without the shortage alert, or returns to normal mode.
            if (currentEditMode == EditMode.ON)
            {
                ExitEditMode();
                OnSwitchMarchModeHandler(currentMode, true);
            }
            else
            {
                currentMode = MarchMode.NORMAL;
                OnSwitchMarchModeHandler(currentMode, false);
            }
        }
    }

    public void onMarch()
    {
        // In edit mode March acts as Save and sends the mode, troops and selection to be stored.
        // Otherwise every mode marches with the current selection.
        if (currentMode == MarchMode.NORMAL)
        {
            if (onMarchHandler != null)
            {
                onMarchHandler(selectTroop);
            }
        }
        else
        {
            if (currentEditMode == EditMode.ON)
            {
                if (OnSaveTroopSettingHandler != null)
                {
                    OnSaveTroopSettingHandler(currentMode, troops, selectTroop);
                }
            }
            else
            {
                if (onMarchHandler != null)
                {
                    onMarchHandler(selectTroop);
                }
            }
        }
    }


    public void Mode1()
    {
        // The toggle is forced on even when it is already selected; the mediator is notified only
        // on an actual change. Mode2 follows the same rule.
        mode1.value = true;
        if (currentMode != MarchMode.MODE1)
        {
            currentMode = MarchMode.MODE1;
            OnSwitchMarchModeHandler(currentMode, false);
        }
    }

    public void Mode2()
    {
        mode2.value = true;
        if (currentMode != MarchMode.MODE2)
        {
            currentMode = MarchMode.MODE2;
            OnSwitchMarchModeHandler(currentMode, false);
        }
    }

    public void OnAlertMode1()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Level 10 matches the threshold at which InitUI unlocks mode 1.
        dic["level"] = 10;
        GKAlert.Show(SELSAVIO.I18N.I18n.T("warning.troopsetting.castlelevel", dic));
    }

    public void OnAlertMode2()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["level"] = 15;
        GKAlert.Show(SELSAVIO.I18N.I18n.T("warning.troopsetting.castlelevel", dic));
    }

    private void EnterEditMode(SelectTroopListItem item)
    {
        // Called by row items. Only a saved mode that is not already editing enters edit mode, so
        // repeated calls do nothing.
        if (currentMode == MarchMode.NORMAL || currentEditMode != EditMode.OFF)
        {
            return;
        }
        currentEditMode = EditMode.ON;
        UpdateButtonState();
        imgEditStar.gameObject.SetActive(true);
        Vector3 pos = imgEditStar.transform.localPosition;
        // The star is placed at x = 550 + (title width + star width) / 2; for example, widths of
        // 200 and 40 give 670.
        pos.x = 550f + (this.window.head.lblTitle.width + imgEditStar.width) * 0.5f;
        pos.y = 40f;
        pos.z = 0f;
        imgEditStar.transform.localPosition = pos;
    }

    private void ExitEditMode(SelectTroopListItem item = null)
    {
        // Does nothing in normal mode or when not editing. OnQuickSelect also calls this with no
        // item.
        if (currentMode == MarchMode.NORMAL || currentEditMode == EditMode.OFF)
        {
            return;
        }
        currentEditMode = EditMode.OFF;
        UpdateButtonState();
        imgEditStar.gameObject.SetActive(false);
    }

    private int UpdateSelectTotal(int type_id, int currentCount, int totalCount)
    {
        // Room for this type is the cap minus what the other types hold, using the last computed
        // total. The request is clamped to that room, then to the owned count, then to 0. For
        // example, cap 1000 and total 800 with this type at 300 give others 500 and room 500, and
        // owning 400 yields 400. If the others already exceed the cap, the room is negative and
        // the result is 0. The clamped value is returned so the item can show it.
        int othersTotal = this.selectTotal - this.selectTroop[type_id];
        if (othersTotal + currentCount > maxCapacity)
        {
            currentCount = maxCapacity - othersTotal;
        }
        if (currentCount > totalCount)
        {
            currentCount = totalCount;
        }
        if (currentCount < 0)
        {
            currentCount = 0;
        }
        selectTroop[type_id] = currentCount;
        UpdateTroopInfo();
        return currentCount;
    }

    /// <summary>
    /// The mediator uses the numeric values as the queue number in the title and as the setting
    /// slot sent to the server, so MODE1 and MODE2 are 1 and 2.
    /// </summary>
    public enum MarchMode
    {
        NORMAL,
        MODE1,
        MODE2,
    }

    public enum EditMode
    {
        ON,
        OFF,
    }
}
