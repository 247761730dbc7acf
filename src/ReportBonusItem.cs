/*
 * Fills one bonus row: the name, an optional arrow and, when a value label exists, the bonus
 * value.
 */
using UnityEngine;
using SELSAVIO;

public class ReportBonusItem : MonoBehaviour
{
    public UILabel lblBonus;
    public UILabel lblBonusValue;
    public UISprite imgArrow;

    public void SetData(string bonusName , bool displayArrow , float bonusValue=-1f ,  bool isValue = true)
    {
        // The "+" stays before the name only when there is no positive value; for example, 5 with
        // isValue false shows the bare name and "+ 5%".
        lblBonus.text = "+" + " "+ bonusName;
        imgArrow.gameObject.SetActive(displayArrow);
        if (lblBonusValue != null)
        {
            if (bonusValue > 0)
            {
                lblBonus.text = bonusName;
                lblBonusValue.text = "+" + " " + bonusValue + (isValue ? string.Empty : "%");
            }
            else
            {
                lblBonusValue.text = string.Empty;
            }
        }
    }
}
