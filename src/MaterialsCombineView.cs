/*
 * Drives a combine screen with two modes, chosen by the type passed to InitUI. Type 1 merges four
 * materials of one quality into their compose target. Any other value fuses two to four gems of
 * one level into their compose-to gem and shows a success rate. The six-entry itemList feeds one
 * grid cell per tier, and curIndex picks the selected tier, whose entry curItemVO finds and
 * RefreshMaterials draws into the four slots, the target icon and, for gems, a buff comparison
 * table. Requests go out through CombineHandler or NetProxy, and when a result arrives a
 * Play...Effect method runs, ending in StepEffectFinish or StepFailedEffectFinish, then
 * RefreshHandler reloads the data and RestoreState re-enables the buttons.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using SELSAVIO;
using SELSAVIO.MVC;
using SELSAVIO.I18N;
using GKClient;

[RequireComponent(typeof(__RegisterMediator))]
[ContentID("equip_materials_combine_content")]
[RegisterAttribute(typeof(MaterialsCombineViewMediator))]
public class MaterialsCombineView : GKContent
{
    public UIButton combineButton;
    public UILabel notEnough;
    public UILabel lblCombine;
    public UILabel lblTargetName;
    public UITexture targetIco;
    public UITexture targetQuality;
    public GameObject targetEffect;
    public GameObject pointEffect;
    public GameObject successEffect;
    /// <summary>
    /// Four slots indexed 0 to 3; cellBg, cellEffect, btnAdds and btnSubs are read with the same
    /// slot index, so their orders must line up.
    /// </summary>
    public UITexture[] cellIco;
    public UITexture[] cellBg;
    public ParticleSystem[] cellEffect;
    /// <summary>
    /// One cell per tier, in itemList order; the selected cell is curIndex and its tier is curIndex
    /// + 1.
    /// </summary>
    public MaterialsCombineGridCell[] gridcells;

    public GameObject objGem;
    public GameObject objAdd;
    public GameObject objSub;
    public GameObject objDiffs;
    public Transform tranDiffTempItem;
    public UISprite spDiffBg;
    public UIGrid gridDiff;
    public UILabel lblFreeCombine;
    public UILabel lblFreeRate;
    public UILabel lblFreeRateValue;
    public UILabel lblSaftyCombine;
    public UILabel lblSaftyRate;
    public UILabel lblSaftyRateValue;

    /// <summary>
    /// Set by the mediator; in material mode the combine button calls it with the selected
    /// material's item id.
    /// </summary>
    public System.Action<int> CombineHandler;
    /// <summary>
    /// Set by the mediator; called with true after a successful step animation and false after a
    /// failed gem fuse, and it reloads itemList.
    /// </summary>
    public System.Action<bool> RefreshHandler;
    public UIHelpContent helpContent;
    public UIButton lblHelp;

    public UILabel lblMore;

    /// <summary>
    /// 1 means material mode (see isMaterial); every other value is treated as gem mode.
    /// </summary>
    private int type;
    private List<GKClientVO> itemList;

    /// <summary>
    /// A slot counts as filled exactly when its sub button is active; getFillCellCount and
    /// setGemCell rely on this instead of a separate counter.
    /// </summary>
    private UIButton[] btnAdds;
    private UIButton[] btnSubs;
    private UIButton btnFreeCombine;
    private UIButton btnSaftyCombine;
    private int currCellCount; //记物栏目前放了几个
    private bool isHelpInit;

    void Awake()
    {
        lblCombine.text = I18n.T("common.equipment.combine");
        lblMore.text = I18n.T("common.more");

        // Buttons are collected in hierarchy order, while OnClickAdd and OnClickSub take the slot
        // index from the button's name, so the names must parse to the matching index 0 to 3.
        btnAdds = objAdd.GetComponentsInChildren<UIButton>();
        btnSubs = objSub.GetComponentsInChildren<UIButton>();
        // Each fuse button is the parent of its label rather than a separate field.
        btnFreeCombine = lblFreeCombine.transform.parent.GetComponent<UIButton>();
        btnSaftyCombine = lblSaftyCombine.transform.parent.GetComponent<UIButton>();
        // The slots' move ends the combine's step effect.
        EventDelegate.Add(cellIco[0].GetComponent<TweenPosition>().onFinished, StepEffectFinish);
    }

    /// <summary>
    /// Clones the help prefab once, replaces the helpContent field with the clone and parents it
    /// here; later calls only reset the title and text for the current mode. Its close callback
    /// hides the panel and shows the help button again, undoing OnClickHelp.
    /// </summary>
    public void InitHelpContent()
    {
        if (!isHelpInit)
        {
            // From here on the field points at the clone, so only the isHelpInit flag prevents
            // cloning the clone.
            helpContent = Object.Instantiate(helpContent);
            helpContent.transform.parent = this.transform;
            helpContent.transform.Reset();
            helpContent.transform.localPosition = new Vector3(300, -190, 0);
            helpContent.Hide();
            isHelpInit = true;
        }
        helpContent.SetAttr(I18n.T(isMaterial ? "dialogs.materialcombine.title" : "common.fuse"), I18n.T(isMaterial ? "storage.combine.help.helpcontent" : "storage.gemcombine.help.content"), () => {
            lblHelp.gameObject.SetActive(true);
            helpContent.Hide();
        });
    }

    /// <summary>
    /// index is a 1-based tier (quality or gem level), so clickGridCell receives index - 1. The
    /// default 1 selects the first cell.
    /// </summary>
    public void InitUI(List<GKClientVO> itemList, int type, int index = 1)
    {
        this.itemList  = itemList;
        this.type = type;
        if (isMaterial)
        {
            combineButton.gameObject.SetActive(true);
            objGem.SetActive(false);
        }
        else
        {
            combineButton.gameObject.SetActive(false);
            objGem.SetActive(true);
            lblFreeCombine.text = I18n.T("gem.combine.free");
            lblFreeRate.text = I18n.T("gem.combine.success.rate");
            lblSaftyCombine.text = I18n.T("gem.combine.safe");
            lblSaftyRate.text = I18n.T("gem.combine.success.rate");
            currCellCount = 4;//默认为可以合成的最大数
        }
        // The grid must be filled before clickGridCell redraws the slots from the selected tier;
        // index - 1 must be a valid grid cell.
        InitHelpContent();
        RefreshGridCells();
        clickGridCell(index - 1);
    }

    public void OnCombine()//物品合成按钮
    {
        if (isMaterial)
        {
			// curItemVO is null when no entry matches the selected tier, and then nothing is sent.
			if (CombineHandler != null && curItemVO != null)
			{
                CombineHandler(((ItemVO)curItemVO).id);
			}
        }
        else
        {
            if (curItemVO != null)
            {
                // The count sent is the number of filled slots; the free-fuse button is the mutex
                // for the request.
                EquipGemVO vo = (EquipGemVO)curItemVO;
                int count = getFillCellCount();
                NetProxy.Instance.OnGemCombine(vo.ID, count, 0, 0,
                                                new NetIndicatorVO
                                                { trigger = this.gameObject, POS = INDICATOR_POS.DIALOG, mutexArray = new GameObject[] { btnFreeCombine.gameObject } });
            }
        }
    }

	/// <summary>
	/// Replaces the list and redraws the grid and the slots; the selected tier is kept, and in gem
	/// mode currCellCount is kept too, so the slot count can only stay or shrink to what the new
	/// count allows.
	/// </summary>
	public void UpdateData(List<GKClientVO> itemList)
    {
        this.itemList = itemList;
        RefreshGridCells();
        RefreshMaterials();
    }

    /// <summary>
    /// 目标材料及物品设置
    /// </summary>
    private void RefreshMaterials()
    {
        // Both branches cast this without a null check, so the selected tier must have an entry in
        // itemList.
        var curVO = curItemVO;

        if (isMaterial)
        {
            ItemVO vo = (ItemVO)curVO;
            var maxCellCount = 4;
            var showCellCount = 0;

            //设置摆放材料与成品图标
            if (vo.count < maxCellCount)
            {
                // With fewer than four materials, only the owned ones (0 to 3) are shown in slots,
                // combine is hidden and the not-enough text and the "more" entry appear.
                showCellCount = vo.count;

                combineButton.gameObject.SetActive(false);
                notEnough.transform.parent.gameObject.SetActive(true);
                notEnough.text = I18n.T("equipment.material_not_enough");

                SwitchAnimation(false);
                lblMore.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                combineButton.gameObject.SetActive(true);
                notEnough.transform.parent.gameObject.SetActive(false);

                showCellCount = maxCellCount;

                SwitchAnimation(true);
            }

            int composeId = vo.ComposeID;
            string iconName = ItemProxy.Instance.getItemIconName(composeId);
            if (!string.IsNullOrEmpty(iconName))
            {
                ItemProxy.Instance.loadItemIconTexture2D(ItemProxy.Instance.getItemIconPath(iconName), (Texture2D receive) =>
                {
                    // Unity's overloaded null check is true once the view is destroyed, so an icon
                    // that finishes loading after the window closes is ignored.
                    if (null != this)
                    {
                        targetIco.mainTexture = receive;
                    }
                });
            }
            targetQuality.mainTexture = ItemProxy.Instance.loadIcoBGTexture(vo.ComposeID);
            targetQuality.color = Utils.getQualityColor(vo.GetComposeItemQuality);
            lblTargetName.text = vo.MaterialTypeName;
            // The target name sits at y = -110 in material mode and y = 100 in gem mode, where the
            // level label shows "+level" instead of being blank.
            var lpos = lblTargetName.transform.localPosition;
            lpos.y = -110;
            lblTargetName.transform.localPosition = lpos;
            targetIco.transform.parent.Find("level").GetComponent<UILabel>().text= "";

            // Each filled slot shows the same material icon and quality background; index is
            // copied so each callback writes its own slot rather than the loop's final value.
            for (int i = 0; i < showCellCount; i++)
            {
                var index = i;
                ItemProxy.Instance.loadItemIconTexture2D(vo.getIcoPath(), (Texture2D receive) =>
                {
                    if (null != this)
                    {
                        cellIco[index].mainTexture = receive;
                    }
                });
                cellBg[i].gameObject.SetActive(true);
                cellBg[i].mainTexture = ItemProxy.Instance.loadIcoBGTexture(vo);
                cellBg[i].color = Utils.getQualityColor(vo.getIcoQuality());
                cellBg[i].transform.parent.GetComponentInChildren<UILabel>().text = "";
            }

            // Remaining slots are emptied and hidden so icons from a previously selected tier do
            // not stay.
            for (int i = showCellCount; i < maxCellCount; i++)
            {
                cellIco[i].mainTexture = null;
                cellBg[i].gameObject.SetActive(false);
                cellBg[i].mainTexture = null;
                cellBg[i].transform.parent.GetComponentInChildren<UILabel>().text = "";
            }
        }
        else
        {
            EquipGemVO vo = (EquipGemVO)curVO;//当前选择的宝石
            var maxCellCount = 4;
            var minCellCount = 2;
            var showCellCount = 0;

            //设置摆放材料与成品图标
            if (vo.count < minCellCount)
            {
                // Fewer than two gems cannot be fused; the 0 or 1 owned gems are still shown and
                // both fuse buttons are hidden.
                showCellCount = vo.count;

                btnFreeCombine.gameObject.SetActive(false);
                btnSaftyCombine.gameObject.SetActive(false);
                notEnough.transform.parent.gameObject.SetActive(true);
                notEnough.text = I18n.T("equipment.gem_not_enough");

                SwitchAnimation(false);
                lblMore.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                btnFreeCombine.gameObject.SetActive(true);
                btnSaftyCombine.gameObject.SetActive(true);
                notEnough.transform.parent.gameObject.SetActive(false);

                // The slot count is the user's chosen count capped by what is owned, and it is
                // written back to currCellCount; e.g. currCellCount 4 with 3 owned shows 3 slots,
                // and later refreshes start from 3.
                showCellCount = Mathf.Min(vo.count, currCellCount);

                SwitchAnimation(true);
            }

            //当前宝石下能锻造的数目
            currCellCount = showCellCount;

            int composeId = vo.gds.COMPOSE_TO_ID;//可锻造的宝石
            // A zero-count VO of the compose-to gem is built to read its icon, background, level,
            // name and buff data for the target display.
            EquipGemVO showVo = new EquipGemVO(composeId,0);
            EquipProxy.Instance.loadGemIconTexture2D(showVo.itemGDS, (Texture2D receive) =>
            {
                targetIco.mainTexture = receive;
            });
            targetQuality.mainTexture = ItemProxy.Instance.loadIcoBGTexture(showVo.ID);
            targetQuality.color = Utils.getQualityColor(showVo.GemLevel);
            lblTargetName.text = showVo.name;
            var lpos = lblTargetName.transform.localPosition;
            lpos.y = 100;
            lblTargetName.transform.localPosition = lpos;
            targetIco.transform.parent.Find("level").GetComponent<UILabel>().text = "+"+ showVo.GemLevel;

            // Default mode 0 keeps the user's current slot layout when its size still matches
            // currCellCount.
            setGemCell(vo);

            //宝石buff差异表
            float[][] currentBuffs, nextBuffs;
            // Buffs of the current and next gem are compared; the diff returns three builders:
            // names, current values and next values.
            vo.gds.ParseGemBuff(out currentBuffs);
            showVo.gds.ParseGemBuff(out nextBuffs);
            StringBuilder[] sbs = EquipProxy.Instance.diffGemBuffsString(currentBuffs, nextBuffs);

            // Old rows are removed and destroyed one at a time; the null check ends the loop if
            // the grid reports a child it cannot return.
            while (gridDiff.GetChildList().Count > 0)
            {
                var child = gridDiff.GetChild(0);
                if (child == null)
                    break;
                gridDiff.RemoveChild(child);
                UnityEngine.Object.DestroyImmediate(child.gameObject);
            }

            // The three builders are read as parallel lines: name, current value and next value.
            // All three must split into the same number of lines, or buffNames[i] and nextValues[i] go out of
            // range.
            string[] buffNames = sbs[0].ToString().Split('\n');
            string[] currentValues = sbs[1].ToString().Split('\n');
            string[] nextValues = sbs[2].ToString().Split('\n');

            for (int i = 0; i < currentValues.Length; i++)
            {
                // Lines with no current value, such as an empty piece after a trailing newline,
                // get no row, so row names follow line indexes and may skip numbers.
                if (string.IsNullOrEmpty(currentValues[i]))   continue;

                Transform obj = (Transform)Object.Instantiate(tranDiffTempItem);
                obj.gameObject.name = i.ToString();
                obj.gameObject.SetActive(true);

                obj.Find("name").GetComponent<UILabel>().text = buffNames[i];
                obj.Find("from").GetComponent<UILabel>().text = currentValues[i];
                obj.Find("to").GetComponent<UILabel>().text = nextValues[i];

                gridDiff.AddChild(obj);
                obj.Reset();

            }
            // The grid lays out the new rows, and the background below gets 28 units of height per
            // row, e.g. three rows give 84.
            gridDiff.repositionNow = true;
            //背景高度
            spDiffBg.height = gridDiff.GetChildList().Count * 28;

            // Rates are recomputed from the slots setGemCell just left filled.
            setSucessRate();
        }
    }

    /// <summary>
    /// Writes each list entry into the grid cell of the same index, so gridcells needs at least
    /// itemList.Count cells (six from GetMaterials or GetGems).
    /// </summary>
    private void RefreshGridCells()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            gridcells[i].SetData(itemList[i], type);
        }
    }

    private int curIndex = 0;
    /// <summary>
    /// Moves the selection highlight, resets the gem slot count to the maximum of 4 and redraws the
    /// slots; on the first call curIndex is still 0, so cell 0 is deselected.
    /// </summary>
    public void clickGridCell(int index)
    {
        gridcells[curIndex].SetSelect(false);
        gridcells[index].SetSelect(true);
        curIndex = index;
        currCellCount = 4;
        RefreshMaterials();
    }

    /// <summary>
    /// Builds six entries, one per quality 1 to 6, from the player's materials of the given
    /// material type, adding a zero-count ItemVO for each missing quality so every tier has a grid
    /// cell. Here type is the material type, not the view mode.
    /// </summary>
    public List<GKClientVO> GetMaterials(int type)
    {
        List<GKClientVO> templist = new List<GKClientVO>(6);

        Dictionary<int, ItemVO> mlist = ItemProxy.Instance.GetMaterilasByType(type);
        for (int quality = 1; quality <= 6; quality++)
        {
            // Item ids combine type and quality, e.g. material type 3 quality 2 gives id 32.
            int itemid = (type * 10) + quality;
            bool isFound = false;
            if (mlist != null)
            {
                foreach (var pair in mlist)
                {
                    if (pair.Value.id == itemid)
                    {
                        isFound = true;
                        templist.Add(pair.Value);
                        break;
                    }
                }
            }

            if (!isFound)
            {
                templist.Add(new GKClient.ItemVO(itemid, 0)); ;
            }
        }
        return templist;
    }

    /// <summary>
    /// Target and point effects are shown or hidden together; they are off while there is not
    /// enough to combine.
    /// </summary>
    private void SwitchAnimation(bool isOpen)
    {
        if (isOpen)
        {
            targetEffect.gameObject.SetActive(true);
            pointEffect.gameObject.SetActive(true);
        }
        else
        {
            targetEffect.gameObject.SetActive(false);
            pointEffect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs after a material refresh: the next tier's cell plays its gain effect and the current
    /// one a loss of 4, the materials consumed. It reads the cell after curIndex, so a cell must
    /// exist there.
    /// </summary>
    public void PlayAddNumEffect()
    {
        gridcells[curIndex + 1].PlayEffect();
        gridcells[curIndex].PlaySubEffect(-4);
    }

    /// <summary>
    /// Locks combine and back, then replays the slot tweens from the start; cellIco[0]'s move
    /// ending calls StepEffectFinish, while the timer clears the slot icons after 0.72 s.
    /// </summary>
    public void PlayCombineSucessStepEffect()
    {
        Utils.disabledButton(combineButton);
        Utils.disabledButton(window.head.backButton);
        Invoke("ResetState", 0.72f);

        foreach (var cell in cellIco)
        {
            var tp = cell.GetComponent<TweenPosition>();
            var ts = cell.GetComponent<TweenScale>();

            tp.ResetToBeginning();
            tp.PlayForward();
            ts.ResetToBeginning();
            ts.PlayForward();
        }
    }

    /// <summary>
    /// Compares the new counts with the not-yet-reloaded itemList, so it must run before
    /// RefreshHandler reloads the data; each entry key is matched against the gem ID as a string.
    /// </summary>
    public void PlayGemCombineEffect(Dictionary<string, int> inventory)
    {
        if (inventory == null)
        {
            return;
        }

        //可合成的宝石
        foreach (var entry in inventory)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                EquipGemVO vo = (EquipGemVO)itemList[i];
                if (entry.Key == vo.ID.ToString())
                {
                    // The inventory value is the new count and vo.count is the old one, so change is
                    // the change to show on that cell.
                    int change = entry.Value - vo.count;
                    if (change > 0)
                    {
                        gridcells[i].PlayAddEffect(change);
                    }
                    else if (change < 0)
                    {
                        gridcells[i].PlaySubEffect(change);
                    }
                    break;
                }
            }
        }

        // An inventory with exactly two entries is treated as success; anything else is handled as
        // a failed fuse.
        bool isSucess = inventory.Count == 2;
        Utils.disabledButton(btnFreeCombine);
        Utils.disabledButton(btnSaftyCombine);
        Utils.disabledButton(window.head.backButton);
        if (isSucess)
        {
            // Success reuses the material animation: the tweens end in StepEffectFinish.
            Invoke("ResetState", 0.72f);
            foreach (var cell in cellIco)
            {
                var tp = cell.GetComponent<TweenPosition>();
                var ts = cell.GetComponent<TweenScale>();

                tp.ResetToBeginning();
                tp.PlayForward();
                ts.ResetToBeginning();
                ts.PlayForward();
            }
            ToasterProxy.Instance.ShowToaster(I18n.T("toaster.fuse.success"), "common_tanhao");
        }
        else
        {
            // Only slots still showing a gem get their failure particles, checked before
            // ResetState clears the textures just below.
            for (int i = 0; i < cellEffect.Length; i++)
            {
                var cell = cellEffect[i];
                if (cellIco[i].mainTexture != null)
                {
                    cell.gameObject.SetActive(true);
                }
            }
            ToasterProxy.Instance.ShowToaster(I18n.T("toaster.fuse.miss"), "common_tanhao");
            // Failure has no tween, so the icons clear at once and StepFailedEffectFinish is timed
            // for 0.5 s later in place of the tween callback.
            ResetState();
            Invoke("StepFailedEffectFinish", 0.5f);
        }
    }

    /// <summary>
    /// Clears every slot icon; a pending timed call is cancelled so a direct call is not followed
    /// by a second one.
    /// </summary>
    private void ResetState()
    {
        if (IsInvoking("ResetState"))
        {
            CancelInvoke("ResetState");
        }
        foreach (var cell in cellIco)
        {
            cell.mainTexture = null;
        }
    }

    /// <summary>
    /// Lets the mediator reload the data as a success, then restores the buttons 0.5 s later.
    /// </summary>
    public void StepEffectFinish()
    {
        if (RefreshHandler != null)
        {
            RefreshHandler(true);
        }
        Invoke("RestoreState", 0.5f);
    }

    /// <summary>
    /// Failure path: the reload is told isSuccess false, so the mediator keeps the success effect
    /// hidden.
    /// </summary>
    public void StepFailedEffectFinish()
    {
        if (RefreshHandler != null)
        {
            RefreshHandler(false);
        }
        Invoke("RestoreState", 0.5f);
    }

    /// <summary>
    /// 恢复
    /// </summary>
    private void RestoreState()
    {
        // Cancels a pending call so each restore runs once, then re-enables the buttons this
        // mode's effect disabled, turns off failure particles in gem mode and hides the success
        // effect.
        if (IsInvoking("RestoreState"))
        {
            CancelInvoke("RestoreState");
        }
        if (isMaterial)
        {
            Utils.enabledButton(combineButton);
        }
        else
        {
            Utils.enabledButton(btnFreeCombine);
            Utils.enabledButton(btnSaftyCombine);

            foreach (var particle in cellEffect)
            {
                if (particle.gameObject.activeSelf) particle.gameObject.SetActive(false);
            }
        }
        Utils.enabledButton(window.head.backButton);
        successEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Grid index 0 to 5 maps to tier 1 to 6.
    /// </summary>
    private int curQuality { get { return curIndex + 1; } }
    /// <summary>
    /// Linear search for the entry whose quality (materials) or gem level (gems) equals the
    /// selected tier; null when none matches.
    /// </summary>
    public GKClientVO curItemVO
    {
        get 
        {
            foreach (var v in itemList)
            {
                if (isMaterial)
                {
                    if (((ItemVO)v).quality == curQuality)
                    {
                        return v;
                    }
                }
                else
                {
                    if (((EquipGemVO)v).GemLevel == curQuality)
                    {
                        return v;
                    }
                }
            }
            return null;
        }
    }

    public void OnClickMaterialCell(GameObject btn)
    {
    }

    /// <summary>
    /// help
    /// </summary>
    public void OnClickHelp()
    {
        // The help button stays hidden until the panel's close callback set in InitHelpContent
        // shows it again.
        lblHelp.gameObject.SetActive(false);
        helpContent.Show();
    }

    /// <summary>
    /// More
    /// </summary>
    public void OnClickMore()
    {
        // Materials open a separate acquisition dialog tied to this window; gems open the quick
        // get-and-use window, whose callback reloads the gem list for the selected gem's class and
        // shape.
        if (isMaterial)
        {
            GKFrameManager.Instance.Show("equipmaterialgetview_dialog", "equipmaterialgetview_content", this.window.id,
                                        "bigtransformwindow");
        }
        else
        {
            QuickWindow.instance.Show("getanduse_item_content", ItemProxy.Instance.getGemChestItemData(() =>
            {
                if (curItemVO != null)
                {
                    EquipGemVO vo = (EquipGemVO)curItemVO;
                    UpdateData(GetGems(vo.gds.GEM_CLASS, vo.gds.SHAPE));
                }
            }));
        }
    }

    /// <summary>
    /// Only type 1 is material mode.
    /// </summary>
    public bool isMaterial { get { return type == 1; } }

    #region 宝石

    /// <summary>
    /// 输入材料
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickAdd(GameObject btn)
    {
        // A slot can be added only while more gems are owned than placed; e.g. 3 owned and 3
        // placed shows the not-enough toast.
        EquipGemVO vo = (EquipGemVO)curItemVO;
        var count = getFillCellCount();
        if (vo.count <= count)
        {
            ToasterProxy.Instance.ShowToaster(I18n.T("toaster.gem.notenough"), "common_tanhao"); 
        }
        else
        {
            // The clicked button's name is the slot to fill; currCellCount follows so later
            // refreshes keep this count.
            currCellCount = ++count;
            setGemCell(vo, 1, System.Convert.ToInt32(btn.name));
            setSucessRate();
        }
    }

    /// <summary>
    /// 取出材料
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickSub(GameObject btn)
    {
        EquipGemVO vo = (EquipGemVO)curItemVO;
        var count = getFillCellCount();
        // Two is the minimum fuse size, so the last two filled slots cannot be emptied.
        if (count <= 2)
        {
            ToasterProxy.Instance.ShowToaster(I18n.T("toaster.fuse.notenough"), "common_tanhao");
        }
        else
        {
            currCellCount = --count;
            setGemCell(vo, 2, System.Convert.ToInt32(btn.name));
            setSucessRate();
        }
    }

    /// <summary>
    /// 安全合成
    /// </summary>
    public void OnSaftyCombine()
    {
        EquipGemVO vo = (EquipGemVO)curItemVO;
        // The lucky item offered depends on the level being made: below 4 primary, 4 or 5 middle,
        // 6 and up high; e.g. a level 3 gem makes level 4 and gets the middle item.
        int next_gem_level = vo.GemLevel + 1;
        GetAndUseItemData itemData = null;
        if (next_gem_level < 4)
        {
            itemData = new GetAndUseItemData(new int[] { ItemProxy.ID_PRIMARY_LUCKY }, null, string.Empty, null, null, null, true, null);
        }
        else if (next_gem_level < 6)
        {
            itemData = new GetAndUseItemData(new int[] { ItemProxy.ID_MIDDLE_LUCKY }, null, string.Empty, null, null, null, true, null);
        }
        else
        {
            itemData = new GetAndUseItemData(new int[] { ItemProxy.ID_HIGH_LUCKY }, null, string.Empty, null, null, null, true, null);
        }

        var count = getFillCellCount();
        // The gem id and filled count are passed in obj for the get-and-use window.
        itemData.obj = new int[] { vo.ID, count };
        QuickWindow.instance.Show("getanduse_item_content", itemData);
    }

    /// <summary>
    /// Looks up the base rate for the number of filled slots and shows the free and safe rates;
    /// with fewer than two filled slots the labels are left as they were.
    /// </summary>
    private void setSucessRate()
    {
        var setting = GameConfigGDS.gem_composite_probability;
        if(string.IsNullOrEmpty(setting))
        {
            // Default table of [filled slots, base percent] pairs, used when the config is empty.
            setting = "[{2,25},{3,50},{4,75}]";
        }

        // The setting is converted by Utils.ParseCSVArray into JSON text that deserializes to an
        // array of pairs.
        int[][] baseRateArr = JsonUtil.ToObject<int[][]>(Utils.ParseCSVArray(setting));

        int count = getFillCellCount();
        if (count >= 2)
        {
            // A count missing from the table leaves the base at 0.
            int baseRate = 0;

            foreach (var itm in baseRateArr)
            {
                if (count == itm[0])
                {
                    baseRate = itm[1];
                    break;
                }
            }

            //免费合成
            var rate = Mathf.Min((int)PropertyProxy.Instance.GetProperty(PropertyConstants.GEM_FUSE_SUCCESS, baseRate), 100);
            // The rate shown is the base passed through PropertyProxy with GEM_FUSE_SUCCESS,
            // capped at 100.
            lblFreeRateValue.text = rate + "%";

            //安全合成
            rate = Mathf.Min((int)PropertyProxy.Instance.GetProperty(PropertyConstants.GEM_FUSE_SUCCESS, baseRate + 25), 100);
            // Safe fusion starts from the base plus 25 before the same property and cap; e.g.
            // three slots give 50 free and 75 safe before property changes.
            lblSaftyRateValue.text = rate + "%";
        }
    }

    /// <summary>
    /// Filled slots are counted from the active sub buttons.
    /// </summary>
    private int getFillCellCount()
    {
        int count = 0;
        foreach (UIButton btn in btnSubs)
        {
            if (btn.gameObject.activeSelf)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 设置当前宝石数量
    /// </summary>
    /// <param name="evo">宝石数据</param>
    /// <param name="type">0.标准空置多余数目，1.只加1个，2.只减少1个</param>
    /// <param name="i">指定类型时使用，指定数量时也会有差异</param>
    private void setGemCell(EquipGemVO evo, int type = 0, int i = 0)
    {
        // Mode 0 redraws all four slots; mode 1 fills only slot i and mode 2 empties only slot i.
        int j = i;
        if (type == 0)
        {
            int filledCount = 0;
            // Counts active sub buttons from slot i on; mode 0 callers pass i = 0, so every slot
            // is counted.
            for (; j < 4; j++)
            {
                if (btnSubs[j].gameObject.activeSelf)
                    filledCount++;
            }

            // If the filled count already equals currCellCount, the current layout is kept, e.g.
            // slots 0 and 2 filled and 1 and 3 empty; otherwise the first currCellCount slots are
            // filled and the rest emptied.
            if (currCellCount == filledCount)
            {
                for (j = 0; j < 4; j++)
                {
                    if (btnSubs[j].gameObject.activeSelf)
                        addCellGem(j, evo);
                    else
                        subCellGem(j);
                }
            }
            else
            {
                for (j = 0; j < currCellCount; j++)
                {
                    addCellGem(j, evo);
                }
                for (; j < 4; j++)
                {
                    subCellGem(j);
                }
            }
        }
        else if (type == 1)
        {
            addCellGem(j, evo);
        }
        else
        {
            subCellGem(j);
        }
    }

    /// <summary>
    /// Fills a slot with the gem's icon, background, quality color and "+level" label, and swaps
    /// its add button for the sub button, which marks it filled.
    /// </summary>
    private void addCellGem(int index, EquipGemVO evo)
    {
        EquipProxy.Instance.loadGemIconTexture2D(evo.itemGDS, (Texture2D receive) =>
        {
            cellIco[index].mainTexture = receive;
        });
        cellBg[index].gameObject.SetActive(true);
        cellBg[index].mainTexture = ItemProxy.Instance.loadIcoBGTexture(evo.ID);
        cellBg[index].color = Utils.getQualityColor(evo.GemLevel);
        cellBg[index].transform.parent.GetComponentInChildren<UILabel>().text = "+" + evo.GemLevel;
        btnAdds[index].gameObject.SetActive(false);
        btnSubs[index].gameObject.SetActive(true);
    }

    /// <summary>
    /// Empties a slot and shows its add button again, marking it unfilled.
    /// </summary>
    private void subCellGem(int index)
    {
        cellIco[index].mainTexture = null;
        cellBg[index].gameObject.SetActive(false);
        cellBg[index].mainTexture = null;
        cellBg[index].transform.parent.GetComponentInChildren<UILabel>().text = "";
        btnAdds[index].gameObject.SetActive(true);
        btnSubs[index].gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds six entries, one per gem level 1 to 6, for the given class and shape, using the
    /// player's gem when owned and otherwise a zero-count gem from the gem table.
    /// </summary>
    public List<GKClientVO> GetGems(int gemClass, int shape)
    {
        List<GKClientVO> templist = new List<GKClientVO>(6);

        List<EquipGemVO> mlist = ItemProxy.Instance.GetPlayerGemsByClassShape(gemClass, shape);
        for (int i = 1; i <= 6; i++)
        {
            var findvo = mlist != null ? mlist.Find(g=>g.GemLevel == i) : null;
            if (findvo == null)
            {
                // The table must hold a gem for each level 1 to 6 of this class and shape, since
                // the result is used without a null check.
                var gds = GDSManager.Instance.equipGemGDS.Find(g=>g.GEM_CLASS == gemClass && g.SHAPE == shape && g.GEM_LEVEL == i);
                templist.Add(new GKClient.EquipGemVO(gds.GEM_ID, 0)); ;
            }
            else
            {
                templist.Add(findvo);
            }
        }
        return templist;
    }

    #endregion
}
