using UnityEngine;
using SELSAVIO;
using GKClient;

/// <summary>
/// The base of a window that uses one item (itemData.ids[0]): it shows the item and how many the
/// player has, and Use when the player owns one, else Buy &amp; Use with the store price in gold
/// (goldNumber). Subclasses say what using it does.
/// </summary>
public class GetAndUseItemWindow : GKContent
{
	public UITexture ico;
	public UILabel lblName;
	public UILabel lblDesc;
	public UILabel lblCount;
	public UIButton btnUse;
	public UIButton btnGetUse;
	public UILabel goldNumber;

	protected GetAndUseItemData itemData;

	public virtual void initData(GetAndUseItemData itemData)
	{
		this.itemData = itemData;
		int itemId = itemData.ids[0];
		ItemVO itemVO = ItemProxy.Instance.getPlayerItemVO(itemId);
		if (itemVO == null) {
			itemVO = ItemProxy.Instance.getGdsItemVO(itemId);
		}
		ItemProxy.Instance.loadItemIconTexture2D(itemVO.getIcoPath(), receive => {
			ico.mainTexture = receive;
		}, gameObject);
		lblName.text = itemVO.name;
		lblDesc.text = itemVO.desc;
		lblCount.text = ExtraMethods.FormatWithComma(itemVO.count);
		// A plain number, since buying reads it back as the price.
		goldNumber.text = StoreProxy.Instance.getStorePrice(itemId).ToString();
		btnUse.gameObject.SetActive(itemVO.count > 0);
		btnGetUse.gameObject.SetActive(itemVO.count <= 0);
	}

	public virtual void onClickUse()
	{
		ItemProxy.Instance.useItem(itemData.ids[0], 1, itemData.obj);
		QuickWindow.instance.Hide();
	}

	public virtual void onClickGetUse()
	{
		ItemProxy.Instance.getAndUseItem(itemData.ids[0], 1, itemData.obj);
		QuickWindow.instance.Hide();
	}
}
