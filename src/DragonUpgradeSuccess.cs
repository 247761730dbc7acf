/*
 * Plays a timed celebration after a dragon levels up: SetData fills the level labels and skill
 * slots, then schedules each effect by method name through Invoke, or through a coroutine for the
 * star. Effects overlap on a fixed timeline: title 0–1 s, background 0–2.5 s, arrow at 0.35 s,
 * icon 0.5–1.5 s, value at 0.55 s, and star from 1 s to 1.7 s. skillList stays stored after
 * SetData so that ShowTooltip can map a clicked slot back to its skill.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using UnityEngine;

//升级成功
[ContentID("dragon_upgrade_success")]
[Register(typeof(DragonUpgradeSuccessMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class DragonUpgradeSuccess : GKContent
{
    public UITexture ico;
    public UILabel lblFromLevel;
    public UILabel lblToLevel;
    public UILabel lblGridTitle;

    public UISprite[] items;
    public UISprite[] locks;
    public UILabel[] names;
    public GameObject effectStar;
    public GameObject effectValue;
    public GameObject effectIcon;
    public TweenColor effectTitle;
    public GameObject effectBack;
    public TweenPosition effectArrow;

    DragonVO dragon;

    List<DragonSkill> skillList;

    /// <summary>
    /// Shows the old level as dragon.level - 1, so it expects the dragon to already hold its new
    /// level. The items, locks and names arrays must each be at least as long as the skill list.
    /// </summary>
    public void SetData(DragonVO dragon)
    {
        this.dragon = dragon;
        lblFromLevel.text = I18n.T("common.lv") + (dragon.level - 1);
        lblToLevel.text = I18n.T("common.lv") + dragon.level;
        lblGridTitle.text = I18n.T("common.dragon.unlockskill");

        skillList = dragon.GetDragonSkillList();

        playEffectTitle();
        playEffectBack();

        // Ends up as the highest index whose skill is unlocked and flagged IsUnLocking; it stays
        // -1 when no skill qualifies, and then no star effect plays.
        int lastStar = -1;
        for (int i = 0; i < skillList.Count; i++)
        {
            if (skillList[i].IsLock)
            {
                locks[i].gameObject.SetActive(true);
            }
            else
            {
                if (skillList[i].IsUnLocking)
                {
                    lastStar = i;
                }
                locks[i].gameObject.SetActive(false);
            }

            items[i].spriteName = skillList[i].ico;
            names[i].text = skillList[i].GetReqDesc();
        }

        ShowStar(lastStar);
        // The string names must match the method names exactly, because Invoke finds methods by
        // name and renaming one silently stops its effect.
        Invoke("playEffectArrow", 0.35f);
        Invoke("playEffectValue", 0.55f);
        Invoke("playEffectIcon", 0.5f);
    }

    void playEffectTitle()
    {
        effectTitle.gameObject.SetActive(true);
        effectTitle.ResetToBeginning();
        effectTitle.Play();
        Invoke("hideEffectTitle", 1);
    }

    void hideEffectTitle()
    {
        effectTitle.gameObject.SetActive(false);
    }

    void playEffectBack()
    {
        effectBack.SetActive(true);
        Invoke("hideEffectBack", 2.5f);

    }
    public void hideEffectBack()
    {
        effectBack.SetActive(false);
    }

    /// <summary>
    /// Shows the lock again over the newly unlocked slot, and the coroutine removes it one second
    /// later.
    /// </summary>
    void ShowStar(int lastStar)
    {
        if (lastStar < 0)
            return;

        //延迟1s在显示，以免看不到解锁效果
        locks[lastStar].gameObject.SetActive(true);
        StartCoroutine(playEffectStar(lastStar));
    }

    IEnumerator playEffectStar(int lastStar)
    {
        yield return new WaitForSeconds(1f);
        locks[lastStar].gameObject.SetActive(false);
        // The star effect is moved onto the slot's icon, so one effect object serves whichever
        // slot was unlocked.
        effectStar.transform.position = items[lastStar].transform.position;
        effectStar.SetActive(true);
        Invoke("hideEffectStar", 0.7f);
    }

    void hideEffectStar()
    {
        effectStar.SetActive(false);
    }

    void playEffectIcon()
    {
        effectIcon.SetActive(true);
        Invoke("hideEffectIcon", 1);
    }

    void hideEffectIcon()
    {
        effectIcon.SetActive(false);
    }

    /// <summary>
    /// Expects effectValue to carry a UILabel, a TweenPosition and a TweenAlpha; both tweens
    /// restart from the beginning on each call. Nothing here schedules hideEffectValue.
    /// </summary>
    void playEffectValue()
    {
        effectValue.SetActive(true);
        UILabel lbl = effectValue.GetComponent<UILabel>();
        lbl.text = "+1";

        TweenPosition twpos = effectValue.GetComponent<TweenPosition>();
        twpos.ResetToBeginning();
        twpos.Play();

        TweenAlpha twalp = effectValue.GetComponent<TweenAlpha>();
        twalp.ResetToBeginning();
        twalp.Play();
    }

    public void hideEffectValue()
    {
        effectValue.SetActive(false);
    }

    void playEffectArrow()
    {
        effectArrow.ResetToBeginning();
        effectArrow.Play();
    }

    /// <summary>
    /// The clicked object's name must be the slot index as digits, for example "2", because it is
    /// parsed with Convert.ToInt32 and used to index both items and skillList.
    /// </summary>
    public void ShowTooltip(GameObject obj)
    {
        int index = Convert.ToInt32(obj.name);

        UISprite sprite = items[index];

        DragonSkill skill = skillList[index];

        Vector3 pos =  sprite.transform.localPosition;
        pos.x += sprite.width / 2f;
        string desc = skill.effectName + "\n";
        // Shows the bonus at the current star, and the next star's bonus unless HasMaxStar is set;
        // for example, Star 2 gives effectValue(2) and effectValue(3).
        desc += I18n.T("this.rank") + ": +" + skill.effectValue(skill.Star) + "%\n";
        if (!skill.HasMaxStar)
        {
            desc += I18n.T("next.rank") + ": +" + skill.effectValue(skill.Star + 1) + "%";
        }
        else
        {
            desc += I18n.T("common.max");
        }

        UIItemTip.Show(skill.name, desc, sprite.width, UICamera.current.GetComponent<Camera>().WorldToScreenPoint(sprite.transform.position), true);
    }
}
