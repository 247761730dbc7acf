/*
 * Fills a panel that lists a dragon's level cap for each stage and what its next stage needs.
 * SetData fills the labels and shows the panel, and a click on the panel hides it.
 */
using UnityEngine;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.I18N;
using GKClient;
using GKServer;

public class DragonUpgradeInfo : MonoBehaviour
{

  public UILabel lblTitle;
  public UILabel lblNeed;
  public UILabel lblUpgradeTitle;
  public UILabel lblUpgrade1;
  public UILabel lblUpgrade2;
  public UILabel lblUpgrade3;
  public UILabel lblUpgrade4;
  DragonVO dragon;

  public void SetData(DragonVO dragon)
  {
    this.dragon = dragon;

    // At max stage there is no next requirement, so only "max" is shown; otherwise the panel shows
    // the name and count of NextNeedUpgradeItem.
    if (dragon.hasMaxStage)
    {
      lblTitle.text = string.Empty;
      lblNeed.text = I18n.T("common.max");
    } else {
      
      lblTitle.text = I18n.T("common.dragonnextstage.desc");
      ItemVO item = dragon.NextNeedUpgradeItem;
      lblNeed.text = item.name + ": " + item.count;
    }

    Dictionary<string, object> para = new Dictionary<string, object>();
    para["dragontype"] = dragon.DragonTypeName;
    lblUpgradeTitle.text = I18n.T("common.dragonstage.desc", para);
    // Stages 0 to 2 show the cap returned by GetLevelByStage, and stage 3 is written as max
    // without a lookup.
    lblUpgrade1.text = I18n.T("common.dragonstage.0") + ": " + I18n.T("common.dragonlimitlevel") + " " + dragon.GetLevelByStage(0);
    lblUpgrade2.text = I18n.T("common.dragonstage.1") + ": " + I18n.T("common.dragonlimitlevel") + " " + dragon.GetLevelByStage(1);
    lblUpgrade3.text = I18n.T("common.dragonstage.2") + ": " + I18n.T("common.dragonlimitlevel") + " " + dragon.GetLevelByStage(2);
    lblUpgrade4.text = I18n.T("common.dragonstage.3") + ": " + I18n.T("common.max");

    Show();
  }

  public void Show()
  {
    gameObject.SetActive(true);
  }

  public void Hide()
  {
    gameObject.SetActive(false);
  }

  public void OnClick()
  {
    Hide();
  }

}
