/*
 * One cell of a garrisoned player's troop grid, showing a troop icon, a count and a level. A blank
 * id or a zero count hides all three parts, which lets the cell act as an empty filler.
 */
using System;
using SELSAVIO;
using SELSAVIO.I18N;
using UnityEngine;

public class EmbassyVIewLittleItem : MonoBehaviour{
    public UITexture ico;
    public UILabel lblNum;
    public UILabel lblLevel;

    public void setData(string troopID, int troopNum,bool reset = true){
        if (reset) {
            transform.Reset();
        }
        if (troopNum == 0 || string.IsNullOrEmpty(troopID)) {
            ico.gameObject.SetActive(false);
            lblNum.gameObject.SetActive(false);
            lblLevel.gameObject.SetActive(false);
        } else {
            ico.gameObject.SetActive(true);
            lblNum.gameObject.SetActive(true);
            lblLevel.gameObject.SetActive(true);
            // The troop id must be numeric. Its last two digits give the level shown, so id 1203
            // displays level 3.
            int id = Convert.ToInt32(troopID);
            lblNum.text = ExtraMethods.FormatWithComma(troopNum);
            lblLevel.text = string.Format(I18n.T("common.level.value"), id % 100);
            ico.mainTexture = Resources.Load<Texture2D>(ResourceManager.getTroopIcoPath(id));
        }
    }

}
