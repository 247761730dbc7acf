using UnityEngine;
using SELSAVIO;

/// <summary>
/// A reward cell: the item's icon and count; a tap shows its name and description.
/// </summary>
public class RewardListItem : ViewListItem
{
	public static string TypeName = "RewardListItem";

	public UITexture ico;
	public UILabel lblCount;

	private GKClient.RewardVO vo;

	public override string Type {
		get { return TypeName; }
	}

	/// <summary>
	/// The icon comes from item_ico, else from the item; a count of 0 hides the number.
	/// </summary>
	public void SetData(GKClient.RewardVO vo)
	{
		this.vo = vo;
		data = vo;
		string path = string.IsNullOrEmpty(vo.item_ico) ? vo.item.getIcoPath() : vo.item_ico;
		ico.mainTexture = Resources.Load<Texture2D>(path);
		lblCount.gameObject.SetActive(vo.itemCount > 0);
		lblCount.text = ExtraMethods.FormatWithComma(vo.itemCount);
	}

	public void OnClick()
	{
		UIItemTip.Show(vo.itemName, vo.itemDesc, ico.width, UICamera.mainCamera.WorldToScreenPoint(ico.transform.position), true);
	}
}
