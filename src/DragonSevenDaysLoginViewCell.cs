/*
 * Draws one day of the dragon seven-day reward as a chest cell and reports taps to its ancestors.
 * SetData first resets the gray state, the chest and the effect to their defaults, and only then
 * applies the reward status, so a redrawn cell keeps nothing from its previous state. The current
 * day's cell is checked and auto-clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;

public class DragonSevenDaysLoginViewCell : MonoBehaviour
{
    public UITexture bg;
    public UITexture chest_open;
    public UITexture chest_close;
    public UISprite imgCheck;
    public UILabel lblDays;
    public GameObject effect;
    private DragonRewardItem vo;
    private bool _checked = false;

    /// <summary>
    /// Setting this also shows or hides the check sprite; reading it returns only the stored flag.
    /// </summary>
    public bool isChecked
    {
        get{
            return _checked;
        }
        set{
            _checked = value;
            imgCheck.gameObject.SetActive(_checked);
        }
    }

    public void SetData(DragonRewardItem itemvo, int day)
    {
        vo = itemvo;
        
        // vo.day is zero-based, so day 0 is labelled Day 1.
        lblDays.text = SELSAVIO.I18N.I18n.T("dialog.sevendaylogin.day", new Dictionary<string, object>(){
            {"Day", vo.day+1}
        });

        ImageEffect.TurnNormal(bg);
        chest_open.gameObject.SetActive(false);
        chest_close.gameObject.SetActive(true);
        ImageEffect.TurnNormal(chest_close);
        effect.SetActive(false);
        imgCheck.gameObject.SetActive(itemvo.day == day);
        // PENDING shows the effect, EXPIRED grays the closed chest, and CLAIMED swaps to the open
        // chest, which is gray unless it is the current day.
        switch (vo.status){
            case DragonRewardItemStatus.PENDING:
                effect.SetActive(true);
                break;
            case DragonRewardItemStatus.EXPIRED:
                ImageEffect.TurnGray(bg);
                ImageEffect.TurnGray(chest_close);
                break;
            case DragonRewardItemStatus.CLAIMED:
                chest_open.gameObject.SetActive(true);
                if (itemvo.day == day) {
                    ImageEffect.TurnNormal(chest_open);
                }else{
                    ImageEffect.TurnGray(chest_open);
                }
                chest_close.gameObject.SetActive(false);
                break;
            default:
                break;
        }

        if (itemvo.day == day) {
            // OnClick sends OnClickCell upward through SendMessageUpwards, to any component on
            // this object or its parents that defines it.
            OnClick();
        }
        
    }


    public void OnClick()
    {
        isChecked = true;
        SendMessageUpwards("OnClickCell", vo);
    }
}
