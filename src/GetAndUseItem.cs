using UnityEngine;
using SELSAVIO;
using GKClient;

/// <summary>
/// A row of the quick-use list, named after its item's id: the item's icon, name, how many the
/// player has, its description and its price, and a frame when it is the selected one. A tap sends "clickItem" with the item's id up to the window.
/// </summary>
public class GetAndUseItem : ViewListItem
{
	public static string TypeName = "GetAndUseItem";

	public UITexture ico;
	public UILabel lblName;
	public UILabel lblCount;
	public UILabel lblDesc;
	public UILabel lblPrice;
	public UISprite selected;

	public override string Type {
		get { return TypeName; }
	}

	public int ID { get; private set; }

	/// <summary>
	/// showCount shows how many of it the player owns.
	/// </summary>
	public void initData(ItemVO vo, bool showCount)
	{
		data = vo;
		ID = vo.id;
		gameObject.name = vo.id.ToString();
		ItemProxy.Instance.loadItemIconTexture2D(vo.getIcoPath(), receive => {
			ico.mainTexture = receive;
		}, gameObject);
		lblName.text = vo.name;
		lblCount.gameObject.SetActive(showCount);
		lblCount.text = ExtraMethods.FormatWithComma(vo.count);
		lblDesc.text = vo.desc;
		ItemProxy.Instance.setPrice(lblPrice, StoreProxy.Instance.getStorePrice(vo.id));
	}

	public void setSelect(bool isSelect)
	{
		selected.gameObject.SetActive(isSelect);
	}

	public void OnClick()
	{
		SendMessageUpwards("clickItem", ID.ToString());
	}
}
