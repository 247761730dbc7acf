/*
 * Drives the material break-down screen: a grid of material qualities and, for the selected
 * quality, the target item plus four cells showing what one break yields. The mediator supplies
 * the list through InitUI and UpdateData, and the view reports back only through its two Action
 * fields: DecomposeHandler with the chosen item id when the break button is pressed, and
 * RefreshHandler once the fly-in animation ends. The animation is started from outside by
 * PlayEffect, so a break runs OnDecompose, then PlayEffect, then OnFlyComplete, which asks for
 * fresh data. The selected grid position curIndex is the state every refresh reads.
 */
using SELSAVIO;
using SELSAVIO.I18N;
using GKClient;
using System.Collections.Generic;
using UnityEngine;
using System;

[SELSAVIO.MVC.Register(typeof(MaterialsDecomposeViewMediator))]
[ContentID("equip_materials_decompose_content")]
[RequireComponent(typeof(__RegisterMediator))]
public class MaterialsDecomposeView : GKContent {

    public UIButton combineButton;
    public UILabel lblCombine;
    public UITexture targetIco;
    public UITexture targetQuality;
    public UILabel lblTargetName;
    public GameObject targetEffect;
    public GameObject pointEffect;
    public UITexture[] cellIco;
    public UITexture[] cellBg;
    public GameObject[] cellEffect;
    public UITexture[] flyicons;
    public MaterialsCombineGridCell[] gridcells;
    /// <summary>
    /// curItemVO and OnDecompose search this by quality, so InitUI or UpdateData must have run
    /// before either is used.
    /// </summary>
    private List<ItemVO> materialList;
    public Action<int> DecomposeHandler;
    public Action RefreshHandler;
    public UIHelpContent helpContent;
    public UIButton lblHelp;
    public UILabel lblMore;

    public UILabel notEnough;


    private void Awake() {
        lblCombine.text = I18n.T("common.breakitem");
        // The fly-in's end plays the results and refreshes the counts.
        EventDelegate.Add(flyicons[0].GetComponent<TweenPosition>().onFinished, OnFlyComplete);
        InitHelpContent();
    }
    public void InitHelpContent()
    {
        // The serialized field starts as the prefab and is overwritten with the spawned copy, so
        // later Show and Hide calls act on the instance parented under this view.
        helpContent = Instantiate<UIHelpContent>(helpContent);
        helpContent.transform.parent = this.transform;
        helpContent.transform.Reset();
        helpContent.transform.localPosition = new Vector3(300f, -190f, 0f);
        helpContent.Hide();
        helpContent.SetAttr(I18n.T("common.breakitem"), I18n.T("storage.combine.help.helpcontent"), () => {
            lblHelp.gameObject.SetActive(true);
            helpContent.Hide();
        }, false, null);
    }

    /// <summary>
    /// index is a quality (1-based), so the grid cell picked is index-1; curQuality then maps back
    /// as curIndex+1. The default 2 is the lowest quality a break takes from.
    /// </summary>
    public void InitUI(List<ItemVO> itemList,int index = 2) {
        this.materialList = itemList;
        RefreshGridCells();
        // Result-cell effects start switched off; only OnFlyComplete turns them on.
        foreach (var item in this.cellEffect)
        {
            item.gameObject.SetActive(false);
        }
        // Goes through clickGridCell so the first selection also fills the target and result
        // cells.
        clickGridCell(index-1);
    }

    public void OnDecompose() {
        if (DecomposeHandler != null) {
            // Matches on quality, not grid position, so the id sent is that of the first list
            // entry whose quality equals curQuality.
            var vo = materialList.Find(f => {
                return f.quality == curQuality;
            });
            DecomposeHandler(vo.id);
        }
    }

    public void UpdateData(List<ItemVO> itemList) {
        materialList = itemList;
        RefreshGridCells();
        // curIndex is not touched here, so the same quality stays selected while counts are
        // redrawn.
        RefreshMaterials();
    }

    /// <summary>
    /// Grid position to quality: curIndex 0 is quality 1, curIndex 2 is quality 3.
    /// </summary>
    private int curQuality { get { return curIndex + 1; } }

    /// <summary>
    /// Returns null when no entry has the selected quality.
    /// </summary>
    public ItemVO curItemVO {
        get {
            return materialList.Find(f => {
                return f.quality == curQuality;
            });
        }
    }

    /// <summary>
    /// Fills the right-hand panel for curItemVO: the target icon, loaded through a callback, then
    /// its quality frame and name, then either the not-enough state or the four result cells and
    /// the fly-in icons.
    /// </summary>
    private void RefreshMaterials() {
        var curVO = curItemVO;
        // Four result cells; cellIco and cellBg need at least this many entries.
        int len = 4;
        ItemProxy.Instance.loadItemIconTexture2D(curVO.getIcoPath(), (receive) => {
            targetIco.mainTexture = receive;
        });

        targetQuality.mainTexture = ItemProxy.Instance.loadIcoBGTexture(curVO.id);
        targetQuality.color = Utils.getQualityColor(curVO.getIcoQuality());

        lblTargetName.text = curVO.MaterialTypeName;

        // With nothing to break the target is still shown, but the result cells are blanked, the
        // break button hidden and the not-enough message shown, and the method returns before any
        // result icon is requested.
        if (curVO.count <= 0)
        {
            for (int i = 0; i < len; i++)
            {
                cellIco[i].mainTexture = null;
                cellBg[i].mainTexture = null;
            }
            combineButton.gameObject.SetActive(false);
            notEnough.transform.parent.gameObject.SetActive(true);
            notEnough.text = I18n.T("equipment.material_not_enough");
            SwitchAnimation(false);
            return;
        }
        else
        {
            SwitchAnimation(true);
        }
        combineButton.gameObject.SetActive(true);
        notEnough.transform.parent.gameObject.SetActive(false);

        // Declared outside the loop so the fly-in icons below reuse the last icon name found; if it
        // stays empty they still get a load request with that path.
        string iconName = string.Empty;
        for (int i = 0; i < len; i++) {
            iconName = ItemProxy.Instance.getItemIconName(curVO.DecomposeID);
            if (!string.IsNullOrEmpty(iconName)) {
                // The texture arrives after the loop has moved on, and a captured i would read its
                // final value 4, so each callback gets its own copy.
                int n = i;
                ItemProxy.Instance.loadItemIconTexture2D(ItemProxy.Instance.getItemIconPath(iconName), receive => {
                    cellIco[n].mainTexture = receive;
                });
            }

            // All four cells show the same product, with frame and tint from DecomposeID and
            // GetDecomposeItemQuality.
            cellBg[i].mainTexture = ItemProxy.Instance.loadIcoBGTexture(curVO.DecomposeID);
            cellBg[i].color = Utils.getQualityColor(curVO.GetDecomposeItemQuality);
        }

        foreach (var fly in flyicons) {
            ItemProxy.Instance.loadItemIconTexture2D(ItemProxy.Instance.getItemIconPath(iconName), receive => {
                fly.mainTexture = receive;
            });
        }
    }

    /// <summary>
    /// Pairs grid cell i with list entry i, so the grid follows the list's quality order; gridcells
    /// needs at least as many entries as the list.
    /// </summary>
    private void RefreshGridCells() {
        for (int i = 0; i < materialList.Count; i++) {
            gridcells[i].SetData(materialList[i], 3);
        }
    }

    public void OnClickMore() {
        GKFrameManager.Instance.Show("equipmaterialgetview_dialog", "equipmaterialgetview_content", window.id, "bigtransformwindow");
    }

    private int curIndex = 0;

    /// <summary>
    /// Takes a 0-based grid position. The old highlight is cleared before curIndex changes, since
    /// curIndex is the only record of which cell was selected; the panel is then rebuilt for the
    /// new quality.
    /// </summary>
    public void clickGridCell(int index)
    {
        gridcells[curIndex].SetSelect(false);
        gridcells[index].SetSelect(true);
        curIndex = index;
        RefreshMaterials();
    }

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

    public void PlayEffect() {
        // Disabled through the animation and re-enabled at the end of OnFlyComplete, so the break
        // button cannot be pressed again mid-flight.
        Utils.disabledButton(combineButton);
        foreach (var fly in flyicons) {
            TweenPosition tp = fly.GetComponent<TweenPosition>();
            // Rewinding before activation makes each break replay the flight from its start
            // position.
            tp.ResetToBeginning();
            fly.gameObject.SetActive(true);
            tp.PlayForward();
        }
    }

    /// <summary>
    /// Runs when the first fly icon's tween ends, as hooked in Awake.
    /// </summary>
    public void OnFlyComplete()
    {
        foreach (var fly in flyicons)
        {
            fly.gameObject.SetActive(false);
        }
        
        foreach (var item in cellIco)
        {
            TweenScale ts = item.GetComponent<TweenScale>();
            ts.ResetToBeginning();
            ts.PlayForward();
        }

        foreach (var item in cellEffect)
        {
            // Turning each effect off and on again makes it replay on every break.
            item.gameObject.SetActive(false);
            item.gameObject.SetActive(true);
        }
        // The cell one to the left, one quality lower since the mediator sorts the list by
        // quality, gets PlayAddEffect(4) and the current cell PlaySubEffect(-1), the four matching
        // the four result cells.
        gridcells[curIndex - 1].PlayAddEffect(4);
        gridcells[curIndex].PlaySubEffect(-1);
        Utils.enabledButton(combineButton);

        if (RefreshHandler != null)
        {
            RefreshHandler();
        }
    }

    public void OnClickMaterialCell(GameObject btn) {

    }

    public void OnClickHelp()
    {
        // Hidden while the panel is open; the close callback set in InitHelpContent shows it
        // again.
        lblHelp.gameObject.SetActive(false);
        helpContent.Show();
    }
}
