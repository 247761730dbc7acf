using UnityEngine;
using SELSAVIO;
using GKClient;

/// <summary>
/// A row of the quick-use list: the item's icon, name and how many the player has, and a frame
/// when it is the selected one. A tap sends "clickItem" with the item's id up to the window.
/// </summary>
public class GetAndUseItem : ViewListItem
{
	public static string TypeName = "GetAndUseItem";

	public UITexture ico;
	public UILabel lblName;
	public UILabel lblCount;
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
		ItemProxy.Instance.loadItemIconTexture2D(vo.getIcoPath(), receive => {
			ico.mainTexture = receive;
		}, gameObject);
		lblName.text = vo.name;
		lblCount.gameObject.SetActive(showCount);
		lblCount.text = ExtraMethods.FormatWithComma(vo.count);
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
