/*
 * Shows a dragon's name, stage, level cap, XP progress and soul store progress, and handles the
 * evolve, info and add-XP buttons. SetData rebuilds every label and button state from the dragon
 * and from the player's items and stage workers. OnClickAddXP opens the item window only when the
 * player holds a dragon XP item, and re-runs SetData after each use. OnClickUpgradeInfo toggles
 * the DragonUpgradeInfo panel.
 */
using UnityEngine;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.I18N;
using GKClient;
using GKServer;

public class DragonUpgradePage : MonoBehaviour {
  
  public UILabel lblName;
  public UILabel lblStage;
  public UILabel lblLevelLimit;
  public UIButton btnUpgrade;
  public UILabel lblUpgrade;
  public UILabel lblMax;
  public UIButton btnInfo;

  public UILabel lblXp;
  public UITexture icoXp;
  public DragonItemToolTiip icoToolTip;
  public UILabel lblCurrentXP;
  public UISlider xpSlider;
  public UIButton btnAddXP;

  public UILabel lblSoulStore;
  public UILabel lblSoulCount;
  public UITexture icoSoul;
  public DragonItemToolTiip soulToolTip;
  public UIButton btnAddSoul;
  public UISlider soulSlider;
  public UISprite lightTip;

  public DragonUpgradeInfo info;
  public GameObject effectUpgrade;

  DragonVO dragon;

  public void Awake()
  {
    // Startup defaults; SetData overwrites these labels and the tip state on every call.
    lblUpgrade.text = I18n.T("common.evolve");
    lblMax.text = string.Empty;
    lightTip.gameObject.SetActive(false);
  }
  
  public void SetData(DragonVO dragon)
  {
    this.dragon = dragon;
    // The info panel closes on every refresh, so it never shows stale stage data.
    info.Hide();
    lblName.text = I18n.T("common.name") + ": " + dragon.name;
    lblStage.text = I18n.T("common.stage") + ": " + dragon.stageName;

    if (this.dragon.hasMaxStage) {
      Utils.disabledButton(btnUpgrade);
      lblUpgrade.text = I18n.T("common.max");
      btnInfo.gameObject.SetActive(true);
      lblLevelLimit.text = I18n.T("common.dragonlimitlevel") + ": " + I18n.T("common.max");
      hideEffectUpgradeButton();
    } else {
      Utils.enabledButton(btnUpgrade);
      lblUpgrade.text = I18n.T("common.evolve");
      btnInfo.gameObject.SetActive(true);
      lblLevelLimit.text = I18n.T("common.dragonlimitlevel") + ": " + dragon.limitLevel;

      bool isReachMaxLimitLevel = dragon.HasMaxLimitLevel;
      ItemVO item = dragon.NextNeedUpgradeItem;
      // The item counts as enough when the player's held count covers the required count.
      bool isItemEnough = item.count <= ItemProxy.Instance.getPlayerItemCount(item.id);
      // The upgrade highlight shows only when the dragon is at its level cap, the stage item is
      // covered, and no stage upgrade is already running.
      if (isReachMaxLimitLevel && isItemEnough && !dragon.IsStaging)
          effectUpgrade.gameObject.SetActive(true);
      else hideEffectUpgradeButton();
      
    }

    // Defaults are a full bar and a hidden add button; only the last branch below shows real
    // progress and enables adding XP. The checks run in order, so max level wins over player
    // level, which wins over the level cap.
    lblXp.text = string.Empty;
    btnAddXP.gameObject.SetActive(false);
    xpSlider.value = 1f;
    if (this.dragon.hasMaxLevel)
    {
      lblCurrentXP.text = I18n.T("common.maxlevel");
    } else if (this.dragon.HasPlayerLevel){
      //如果玩家都满级了就按满级处理
      lblCurrentXP.text = I18n.T("common.maxplayerlevel");
    } else if (this.dragon.HasMaxLimitLevel) {
      //到了限制等级就不允许增加经验了
      lblCurrentXP.text = I18n.T("common.maxlimitlevel");
    }
    else {
      lblCurrentXP.text = this.dragon.currentXP + "/" + this.dragon.maxXP;
      // Example: 250 of 1000 XP gives a bar value of 0.25.
      xpSlider.value = this.dragon.currentXP * 1f / this.dragon.maxXP;
      btnAddXP.gameObject.SetActive(true);
    }

    lblSoulStore.text = string.Empty;
    soulSlider.value = 1f;
    soulToolTip.SetData(this.dragon.soulStoreName, this.dragon.soulStoreDesc);
    if (this.dragon.hasMaxStage)
    {
      lblSoulCount.text = I18n.T("common.max");
    } else {
      //获取进阶队列的状态
      List<Worker> workers = CityProxy.Instance.GetWorkers(WorkerType.DRAGON_STAGE);
      // Finds the stage worker for this dragon; a positive Lefttime means an evolve is in
      // progress, so the count is replaced by an evolving label.
      Worker w = workers.Find(e => e.id == this.dragon.stage_jw_id);
      lightTip.gameObject.SetActive(false);
      if (w != null && w.Lefttime > 0)
      {
        lblSoulCount.text = I18n.T("common.evolving");
      } else {
        lblSoulCount.text = this.dragon.soulStoreCount + "/" + this.dragon.maxSoulStoreCount;
        // Example: 3 of 12 soul stores give 0.25.
        soulSlider.value = this.dragon.soulStoreCount * 1f / this.dragon.maxSoulStoreCount;
       }
    }
  }
  
  public void hideEffectUpgradeButton() {
    effectUpgrade.gameObject.SetActive(false);
  }
  
  public void OnClickUpgrade() {
    // While staging, a toaster shows instead of opening the stage dialog.
    if (dragon.IsStaging)
      ToasterProxy.Instance.ShowToaster(I18n.T("common.evolving"), "common_tanhao");
    else
      GKFrameManager.Instance.Show("dragon_stage_dialog", "dragon_stage_view", dragon, "smalldetailwindow");
  }

  public void OnClickUpgradeInfo()
  {
    // Clicking toggles the panel; SetData shows the panel again after filling it.
    if (info.gameObject.activeInHierarchy)
    {
      info.Hide();
    } else {
      info.Show();
      info.SetData(dragon);
    }
    
  }
  
  public void OnClickAddXP()
  {
    //显示所有道具
    int[] items = ItemProxy.Instance.GetDragonXpItemList();
    // Stops at the first XP item the player holds; holding none gives a toaster instead of the
    // window.
    bool hasItem = false;
    foreach (int itemId in items)
    {
      if (ItemProxy.Instance.getPlayerItemCount(itemId) > 0)
      {
        hasItem = true;
        break;
      }
    }
    if (hasItem)
    {
      // The first callback refreshes the page after an item is used, if the page still exists, and
      // closes the window when the dragon's LoveFull is set; the second reports whether current XP
      // has reached max XP.
      QuickWindow.instance.Show("getanduse_item_content", ItemProxy.Instance.getAddDragonXPData(dragon,
      	() => {
      	  if (this != null && gameObject != null) {
       	  	SetData(dragon);
       	  	if (DragonProxy.Instance.Dragon.LoveFull) {
       	  		QuickWindow.instance.Hide();
       	  	}
       	  }
      	},
      	() => dragon.currentXP >= dragon.maxXP));
    } else {
      //没有道具
      ToasterProxy.Instance.ShowToaster(I18n.T("toaster.dragonxp.no"), "common_tanhao");
    }
  }

  public void OnClickAddSoulStore()
  {
    
  }

}
