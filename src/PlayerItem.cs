using GKClient;
using UnityEngine;

/// <summary>
/// A cell of the player's bag: the item's picture on its quality background, how many the
/// player has, and a mark on a new item. A tap sends "clickItem" with the item up to the bag.
/// </summary>
public class PlayerItem : GridItem {
    public UILabel number;
    public UITexture qualityTexture;
    public UISprite newMark;

    private ItemVO vo;

    public void setData (Transform parent, GKClientVO clientVO) {
        vo = ShowItem (parent, clientVO);
        qualityTexture.mainTexture = ItemProxy.Instance.loadIcoBGTexture (vo);
        qualityTexture.color = Utils.getQualityColor (vo.getIcoQuality ());
        number.text = vo.count.FormatWithComma();
        newMark.gameObject.SetActive(vo.isNew);
    }

    public void onClick () {
        SendMessageUpwards ("clickItem", vo);
    }
}
