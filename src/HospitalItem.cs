using GKClient;
using UnityEngine;

/// <summary>
/// A cell of the hospital's healing items: the item's picture and how many the player has.
/// A disabled cell is greyed and ignores taps; otherwise a tap sends "clickItem" with the item.
/// </summary>
public class HospitalItem : GridItem {
    public UILabel number;
    public UIButton button;

    private ItemVO vo;
    private bool isDisable;

    public void setData (Transform parent, GKClientVO clientVO, bool isDisable) {
        vo = ShowItem (parent, clientVO);
        this.isDisable = isDisable;
        number.text = vo.count.FormatWithComma();
        button.isEnabled = !isDisable;
    }

    public void onClick () {
        if (isDisable) {
            return;
        }
        SendMessageUpwards ("clickItem", vo);
    }
}
