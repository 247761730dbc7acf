using GKClient;
using UnityEngine;

/// <summary>
/// A cell of the buff items: the item's picture, its name and how many the player has. A tap
/// sends "clickItem" with the item up to the list.
/// </summary>
public class BuffItem : GridItem {
    public UILabel lblName;
    public UILabel number;

    private ItemVO vo;

    public void setData (Transform parent, GKClientVO clientVO) {
        vo = ShowItem (parent, clientVO);
        lblName.text = vo.name;
        number.text = vo.count.FormatWithComma();
    }

    public void onClick () {
        SendMessageUpwards ("clickItem", vo);
    }
}
