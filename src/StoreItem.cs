using GKClient;
using UnityEngine;

/// <summary>
/// A cell of the store: the item's picture, its name and its price in gold (red when the
/// player's gold is short). A tap sends "clickItem" with the item up to the store.
/// </summary>
public class StoreItem : GridItem {
    public UILabel lblName;
    public UILabel lblPrice;
    public UITexture qualityTexture;

    private ItemVO vo;

    public void setData (Transform parent, GKClientVO clientVO) {
        vo = ShowItem (parent, clientVO);
        qualityTexture.mainTexture = ItemProxy.Instance.loadIcoBGTexture (vo);
        qualityTexture.color = Utils.getQualityColor (vo.getIcoQuality ());
        lblName.text = vo.name;
        ItemProxy.Instance.setPrice (lblPrice, StoreProxy.Instance.getStorePrice (vo.id));
    }

    public void onClick () {
        SendMessageUpwards ("clickItem", vo);
    }
}
