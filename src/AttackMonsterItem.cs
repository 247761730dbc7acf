using UnityEngine;
using SELSAVIO;

/// <summary>
/// A cell of a drop list (a monster's or the dragon's travel rewards): the item's icon and count;
/// a glow marks a reward that came back and waits to be claimed. A tap shows the item's name and
/// description.
/// </summary>
public class AttackMonsterItem : ViewListItem
{
	public static string TypeName = "AttackMonsterItem";

	public UITexture ico;
	public UILabel lblCount;
	public GameObject receivedEffect;

	private AttackMonsterItemVo vo;

	public override string Type {
		get { return TypeName; }
	}

	/// <summary>
	/// showCount shows the count under the icon; received lights the glow of a reward to claim.
	/// </summary>
	public void initData(AttackMonsterItemVo vo, bool showCount, bool received)
	{
		this.vo = vo;
		data = vo;
		ItemProxy.Instance.loadItemIconTexture2D(vo.item.getIcoPath(), receive => {
			ico.mainTexture = receive;
		}, gameObject);
		lblCount.gameObject.SetActive(showCount);
		lblCount.text = ExtraMethods.FormatWithComma(vo.count);
		receivedEffect.SetActive(received);
	}

	public void OnClick()
	{
		UIItemTip.Show(vo.item.name, vo.item.desc, ico.width, UICamera.mainCamera.WorldToScreenPoint(ico.transform.position), true);
	}
}
