/*
 * Draws one storage slot for any of three data types, material (ItemVO), equipment (EquipVO) or
 * gem (EquipGemVO), chosen by a type test on the stored vo. Reserved ids mark special slots: -9999
 * is an empty slot of any kind and -99999 a locked equipment or gem slot. setData is the entry
 * point; it shows or hides the number, lock, gem level and marks, requests the icon and sets the
 * quality frame. Clicks go up the hierarchy by message name, leaving parent views to handle buying
 * a slot or opening an item. StorageBoxListGridItem fills a grid with these slots.
 */
using SELSAVIO;
using SELSAVIO.I18N;
using GKClient;
using UnityEngine;
using System.Collections.Generic;

//选择道具界面的道具
public class StorageBoxItem: GridItem {
    #region 交互组件
    /// <summary>
    /// Private and not serialized, so initUI finds it under body by the child name "number".
    /// </summary>
    UILabel number;
    public UISprite mark_m;
    public UISprite mark_e;
    public UISprite locked;
    public UITexture qualityTexture;
    /// <summary>宝石等级显示组件</summary>
    public UILabel gemLevel;
    #endregion

    //道具数据,如{"id":3001,"count":5},或{"id":10002,"quality":2,"equipment":[{"id":21402,"quality":1,"pieceid":200201}]}
    private GKClientVO vo;

    public override void initUI(Transform parent) {
        base.initUI(parent);
        // item下的UILabel
        if (number == null) {
            Transform target = body.transform.Find ("number");
            if (target != null) {
                number = (UILabel)target.GetComponent (typeof(UILabel));
            }
            if (target == null || number == null) {
                Debug.LogError ("-----Can't find child 'number' in PlayerItem!");
            }
        }

        this.transform.parent = parent;
        transform.Reset ();
    }

    /**
     * 通过道具信息渲染界面
     * */
    public void setData (Transform parent, GKClientVO clientVO) {
        gameObject.SetActive(true);
        transform.parent = parent;
        transform.Reset ();

		vo = clientVO;

        // Any inlay from earlier data is hidden first; setEquipInlay below adds it back only for
        // an unlocked, non-empty equipment slot.
        EquipInlay inlay = _ico.transform.parent.GetComponentInChildren<EquipInlay>();
        if (inlay != null) inlay.gameObject.SetActive(false);

        if (isMaterial) {
            locked.gameObject.SetActive (false);
            gemLevel.gameObject.SetActive(false);
            if (isEmpty) {
                number.gameObject.SetActive (false);
                empty ();
            } else {
                gameObject.name = materialVO.id.ToString();
                Id = materialVO.id;
                ItemProxy.Instance.loadItemIconTexture2D (materialVO.getIcoPath (), receive => {
                    setIco (receive);
                }, gameObject);
                // Arabic builds mirror the icon horizontally with an x scale of -1.
                if (SELSAVIO.APP_VERSION.AppVersion.IS_ARABIC_VERSION)
                    _ico.transform.localScale = new Vector3(-1, 1, 1);
                setQuality ();
                setNumber (materialVO.count);
                setMaterialMark ();

                locked.gameObject.SetActive (false);
            }

        } else if (isEquip) {
            gemLevel.gameObject.SetActive(false);
            // Lock is checked before empty, so a locked slot shows the lock and no icon.
            if (isLocked) {
                locked.gameObject.SetActive (true);
                number.gameObject.SetActive (false);
                empty ();
            } else {
                locked.gameObject.SetActive (false);
                // Equipment never shows a count.
                number.gameObject.SetActive (false);
                if (isEmpty) {
                    empty ();
                } else {
                    Id = equipVO.ID;
                    EquipProxy.Instance.loadEquipIconTexture2D (equipVO, receive => {
                        setIco (receive);
                    }, gameObject);
                    setQuality ();
                    setEquipMark ();
                }
            }
            if (!isLocked && !isEmpty) {
                EquipProxy.Instance.setEquipInlay(EquipMainTypeConstants.PLAYER, equipVO, _ico);
            }

        } else if (isGem) {
            locked.gameObject.SetActive (false);
            if (isEmpty) {
                number.gameObject.SetActive (false);
                gemLevel.gameObject.SetActive(false);
                empty ();
            } else {
                gemLevel.gameObject.SetActive(true);
                // Shown as "+" and the level, so level 3 reads "+3".
                gemLevel.text = "+" + gemVO.GemLevel;
                gameObject.name = gemVO.ID.ToString ();
                Id = gemVO.ID;
                EquipProxy.Instance.loadGemIconTexture2D(gemVO.itemGDS, receive => {
                    setIco (receive);
                }, gameObject);
                if (SELSAVIO.APP_VERSION.AppVersion.IS_ARABIC_VERSION)
                    _ico.transform.localScale = new Vector3(-1, 1, 1);
                setQuality ();
                setNumber (gemVO.count);
                setGemMark ();
                locked.gameObject.SetActive (false);
            }
        }

    }


    /// <summary>
    /// Frame and tint follow the type: material by its icon quality, gem by its level, anything
    /// else by the equipment's EQUIP_QUALITY, so vo must already be set.
    /// </summary>
    public void setQuality () {
        if (isMaterial) {
            qualityTexture.mainTexture = ItemProxy.Instance.loadIcoBGTexture (materialVO);
            qualityTexture.color = Utils.getQualityColor (materialVO.getIcoQuality ());
        } else if (isGem) {
            qualityTexture.mainTexture = ItemProxy.Instance.loadIcoBGTexture (gemVO.ID);
            qualityTexture.color = Utils.getQualityColor (gemVO.GemLevel);
        } else {
            qualityTexture.mainTexture = EquipProxy.Instance.loadIcoBGTexture (equipVO);
            qualityTexture.color = Utils.getQualityColor (equipVO.equipmentBuffGDS.EQUIP_QUALITY);
        }

    }

    public void setNumber (int number) {
        this.number.gameObject.SetActive(true);
        this.number.text = number.FormatWithComma();
    }

    #region Events
    /// <summary>
    /// Checks run in order: empty slots ignore the click, locked slots send buyUnlockItem up the
    /// hierarchy, level-6 gems only show a toast, and everything else sends clickItem with the vo.
    /// </summary>
    public void onClick () {
        if (isEmpty) {
            return;
        }
        if (isLocked) {
            SendMessageUpwards ("buyUnlockItem");
            return;
        }
        if(isGem && gemVO.GemLevel == 6) {
            ToasterProxy.Instance.ShowToaster(I18n.T("toaster.material.combine.maxquality"), "common_tanhao");
            return;
        }
		SendMessageUpwards ("clickItem", vo);
    }
    #endregion


    private void setMaterialMark()
    {
        mark_e.gameObject.SetActive(false);
        // The combine mark shows only when the count reaches COMBINE_MATERIL_REQUIRED_COUNT and
        // quality is below MAX_QUALITY; a count exactly at the requirement qualifies, MAX_QUALITY
        // never does.
        if (materialVO.count < CommonConstants.COMBINE_MATERIL_REQUIRED_COUNT || materialVO.quality>=CommonConstants.MAX_QUALITY)
        {
            mark_m.gameObject.SetActive(false);
        }
        else
        {
            mark_m.gameObject.SetActive(true);
        }
    }

    private void setGemMark()
    {
        mark_e.gameObject.SetActive(false);
        // Same rule for gems with COMBINE_GEM_REQUIRED_COUNT, with level 6 as the cap onClick also
        // refuses.
        if (gemVO.count < CommonConstants.COMBINE_GEM_REQUIRED_COUNT || gemVO.GemLevel >= 6)
        {
            mark_m.gameObject.SetActive(false);
        }
        else
        {
            mark_m.gameObject.SetActive(true);
        }
    }

    private void setEquipMark()
    {
        // Equipment uses only mark_e, shown while the item is equipped.
        mark_m.gameObject.SetActive(false);
        if (equipVO.isEquiped) {
            mark_e.gameObject.SetActive(true);
        }else {
            mark_e.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Clears frame, marks and icon; callers hide the number label themselves.
    /// </summary>
    private void empty()
    {
        qualityTexture.mainTexture = null;
        mark_e.gameObject.SetActive(false);
        mark_m.gameObject.SetActive(false);
        setIco(null);
    }

    #region Private Properties
    /// <summary>
    /// These type tests pick the branch in setData and setQuality; a null vo passes none of them.
    /// </summary>
    private bool isMaterial {
        get {
            return vo as ItemVO == null ? false: true;
        }
    }
    private bool isEquip {
        get {
            return vo as EquipVO == null ? false: true;
        }
    }
    private bool isGem {
        get {
            return vo as EquipGemVO  == null ? false : true;
        }
    }
    private ItemVO materialVO {
        get {
            return vo as ItemVO;
        }
    }
    private EquipVO equipVO {
        get {
            return vo as EquipVO;
        }
    }
    private EquipGemVO gemVO {
        get {
            return vo as EquipGemVO;
        }
    }

    /// <summary>
    /// Only equipment and gems can be locked; a material is never locked whatever its id.
    /// </summary>
    private bool isLocked {
        get {
            if (!isMaterial) {
                if (isEquip) {
                    if(equipVO.ID == -99999)
                        return true;
                } else if(isGem && gemVO.ID == -99999) {
                    return true;
                }
            }
            return false;
        }
    }


    /// <summary>
    /// Unlike isLocked, this also covers materials.
    /// </summary>
    private bool isEmpty {
        get {
            if (isEquip) {
                if (equipVO.ID == -9999) {
                    return true;
                }
            } else if(isMaterial) {
                if (materialVO.id == -9999){
                    return true;
                }
            } else if (isGem && gemVO.ID == -9999) {
                return true;
            }
            return false;
        }
    }
    #endregion
}

public class StorageBoxListGridItem: ListGridItem {
    public override string Type { get { return TypeName; } }
    public static string TypeName = "StorageBoxListGridItem";

    public StorageBoxListGridItem() { }

    /// <summary>
    /// Each VO becomes one slot built by ItemProxy.setStorageBoxItem from the item template, and
    /// the grid is laid out once after all are added.
    /// </summary>
    public override void addItemIntoGrid(List<GKClientVO> list) {
        int length = list.Count;
        for (int i=0; i < length; i ++) {
            var item = ItemProxy.Instance.setStorageBoxItem(transform, this.item, list[i]);
            uigrid.AddChild(item.transform);
        }
        uigrid.Reposition();
    }

    /// <summary>
    /// Clears the spawned slots when this grid item is destroyed.
    /// </summary>
    public void OnDestroy() {
        removeGridItems();
    }
}
