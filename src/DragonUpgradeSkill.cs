/*
 * Shows one dragon skill and lets the player raise its star with skill stones. SetData fills the
 * icon, stars, bonus values and stone count, and sets the upgrade button from the stone count. It
 * also schedules the effects: title and backdrop at once, arrow at 0.35s, icon at 0.55s, and value
 * at 1.0s. Each effect runs only when ShowStar found a newly lit star on a render after the first
 * one. The upgrade click passes the skill id and dragon id to UpgradeSkillHandler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.I18N;
using GKClient;
using GKServer;

[SELSAVIO.ContentID("dragon_upgrade_skill")]
[SELSAVIO.MVC.Register(typeof(DragonUpgradeSkillMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class DragonUpgradeSkill : GKContent
{
  /// <summary>
  /// Receives the skill's DRAGON_SKILL_ID and the dragon id; OnClickUpgrade invokes it directly.
  /// </summary>
  public System.Action<int, long> UpgradeSkillHandler;
  
  public UISprite icoSkill;
  public List<UISprite> stars;
  public UILabel lblDesc;
  public UILabel lblEffectDesc;
  public UILabel lblEffectFromValue;
  public UILabel lblEffectToValue;
  public GameObject spArrow;
  public UILabel lblRequirement;
  public UITexture icoReq;
  public UILabel lblCount;
  public UIButton btnUpgrade;
  public UILabel lblUpgrade;

  public GameObject effectStar;
  public GameObject effectValue;
  public GameObject effectIcon;
  public TweenColor effectTitle;
  public GameObject effectBack;
  public TweenPosition effectArrow;
  
  DragonSkill skill;
  DragonVO dragon;
  /// <summary>
  /// Stays false until the first SetData finishes, so the opening render plays no effects.
  /// </summary>
  private bool isEffectInit;
  private bool isEffectPlaying;
  /// <summary>
  /// The number of stars lit at the last render; ShowStar compares against it to detect a new star.
  /// </summary>
  private int shownStarCount = -1;
  
  public void SetData(DragonSkill skill, DragonVO dragon)
  {
    this.skill = skill;
    this.dragon = dragon;
    icoSkill.spriteName = skill.ico;
    ShowStar();
    
    playEffectTitle();
    playEffectBack();
    lblDesc.text = skill.desc;
    lblEffectDesc.text = I18n.T("common.bonus") + ":";
    // The current star's bonus; the next star's bonus and the arrow appear only below max.
    lblEffectFromValue.text = skill.effectValue(skill.Star) + "%";

    if (!skill.HasMaxStar)
    {
      lblEffectToValue.text = skill.effectValue(skill.Star + 1) + "%";
      spArrow.SetActive(true);
    } else {
      lblEffectToValue.text = string.Empty;
      spArrow.SetActive(false);
    }
    
    // Each delayed effect checks isEffectPlaying when it runs, not when it is scheduled.
    Invoke("playEffectArrow", 0.35f);
    Invoke("playEffectIcon", 0.55f);
    Invoke("playEffectValue", 1.0f);
    if (!skill.HasMaxStar)
    {
      ItemVO needItem = skill.NeedSkillStone;
      int hasCount = ItemProxy.Instance.getPlayerItemCount(needItem.id);
      int needCount = needItem.count;
      bool isEnough = hasCount >= needCount;

      // The held count gets a different colour tag when it falls short of the needed count, which
      // is formatted by FormatWithComma.
      lblCount.text = (isEnough ? "[242217]" : "[9D1E0C]") + hasCount + "[-][242217]/" + ExtraMethods.FormatWithComma(needCount);
      lblUpgrade.text = I18n.T("common.dragonstar");
      
      if (!isEnough) {
        Utils.disabledButton(btnUpgrade);
      } else {
        Utils.enabledButton(btnUpgrade);}
    } else {
      lblCount.text = string.Empty;
      lblUpgrade.text = I18n.T("common.max");
      Utils.disabledButton(btnUpgrade);
    }

    lblRequirement.text = I18n.T("common.requireskillstone") + ":";

    isEffectInit = true;
  }

  void ShowStar()
  {
    int lastStar = -1;
    for (int i = 0; i < stars.Count; i ++)
    {
      // A star count of N lights indexes 0 to N-1, so lastStar ends at N-1, or -1 when no star is
      // lit.
      if (i < skill.Star)
      {
        stars[i].spriteName = "dragonskill_star";
        lastStar = i;
      } else {
        stars[i].spriteName = "dragonskill_star_shadow";
      }
    }
    // A new star since the last render: upgrading is locked during the effect, and the star stays
    // dark until the coroutine lights it. A render without a new star plays no effects.
    isEffectPlaying = false;
    if (isEffectInit && lastStar + 1 > shownStarCount)
    {
      Utils.disabledButton(btnUpgrade);
      isEffectPlaying = true;
      stars[lastStar].spriteName = "dragonskill_star_shadow";
      StartCoroutine(playEffectStar(lastStar));
    }
    // Example: shownStarCount 2 and skill.Star 3 give lastStar 2, and 3 > 2 plays the effect on
    // index 2; the next render then stores 3.
    shownStarCount = lastStar + 1;
  }
  /// <summary>
  /// After half a second the star is lit again, the star effect is moved onto it, and the effect is
  /// hidden 0.7s later.
  /// </summary>
  System.Collections.IEnumerator playEffectStar(int lastStar)
  {
      yield return new WaitForSeconds(0.5f);
      stars[lastStar].spriteName = "dragonskill_star";
      effectStar.transform.position = stars[lastStar].transform.position;
      effectStar.SetActive(true);
      Invoke("hideEffectStar", 0.7f);
  }
  void hideEffectStar()
  {
    effectStar.SetActive(false);
  }
  
  void playEffectBack() {
    if (isEffectInit && isEffectPlaying) {
      effectBack.SetActive(true);
      Invoke("hideEffectBack", 2.5f);
    }
  }
  
  public void hideEffectBack() {
    effectBack.SetActive(false);
  }
  
  void playEffectValue() {
    if (isEffectInit && isEffectPlaying) {
      effectValue.SetActive(true);
      UILabel label = effectValue.GetComponent<UILabel>();
      // The gain is the current star's bonus minus the previous star's, e.g. 12 minus 10 shows
      // "+2%".
      label.text = "+" + (skill.effectValue(skill.Star) - skill.effectValue(skill.Star - 1)) + "%";
      TweenPosition pos = effectValue.GetComponent<TweenPosition>();
      pos.ResetToBeginning();
      pos.Play();
      TweenAlpha alpha = effectValue.GetComponent<TweenAlpha>();
      alpha.ResetToBeginning();
      alpha.Play();
    }
  }

  /// <summary>
  /// Hides the value effect and resets the upgrade button with the same stone rule as SetData.
  /// </summary>
  public void hideEffectValue() {
    effectValue.SetActive(false);
    if (!skill.HasMaxStar)
    {
      ItemVO needItem = skill.NeedSkillStone;
      int hasCount = ItemProxy.Instance.getPlayerItemCount(needItem.id);
      int needCount = needItem.count;
      bool isEnough = hasCount >= needCount;

      if (!isEnough) {
        Utils.disabledButton(btnUpgrade);
      } else {
        Utils.enabledButton(btnUpgrade);}
    } else {
      Utils.disabledButton(btnUpgrade);
    }
  }

  void playEffectIcon() {
    if (isEffectInit && isEffectPlaying) {
      effectIcon.SetActive(true);
      Invoke("hideEffectIcon", 1f);
    }
  }

  void hideEffectIcon() {
    effectIcon.SetActive(false);
  }

  void playEffectTitle() {
    if (isEffectInit && isEffectPlaying) {
      effectTitle.gameObject.SetActive(true);
      effectTitle.ResetToBeginning();
      effectTitle.Play();
      Invoke("hideEffectTitle", 1f);
    }
  }

  void hideEffectTitle() {
    effectTitle.gameObject.SetActive(false);
  }

  void playEffectArrow() {
    if (isEffectInit && isEffectPlaying) {
      effectArrow.ResetToBeginning();
      effectArrow.Play();
    }
  }

  public void OnClickUpgrade()
  {
    UpgradeSkillHandler(skill.gds.DRAGON_SKILL_ID, dragon.id);
  }

  public void ShowTooltip()
  {
    // pos is worked out but not passed on; the tooltip uses the icon's screen position.
    Vector3 pos = icoSkill.transform.localPosition;
    pos.x += icoSkill.width / 2f;
    // Tooltip text: the effect name, the current rank's bonus, then the next rank's bonus or max.
    string desc = skill.effectName + "\n";
    desc += I18n.T("this.rank") + ": +" + skill.effectValue(skill.Star) + "%\n";
    if (skill.HasMaxStar)
    {
      desc += I18n.T("common.max");
    } else {
      desc += I18n.T("next.rank") + ": +" + skill.effectValue(skill.Star + 1) + "%";
    }

    UIItemTip.Show(
      skill.name, 
      desc, 
      icoSkill.width, 
      UICamera.current.GetComponent<Camera>().WorldToScreenPoint(icoSkill.transform.position),
      true
    );
  }

  public void closeWindow() {
    window.CloseWindow();
  }
}
