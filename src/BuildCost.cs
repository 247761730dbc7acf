using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;

/// <summary>
/// The cost block of the build panel: each resource a level needs against what the player has
/// (red when short; a resource it does not need is hidden), and the items it needs. toright
/// puts the items before the resources.
/// </summary>
public class BuildCost : MonoBehaviour
{
	public UISprite bg;
	public UILabel lblFood;
	public UILabel lblWood;
	public UILabel lblStone;
	public UILabel lblOre;
	public UILabel lblItem;

	public void SetData(Dictionary<CostConstants, long> cost, List<int> itemIds = null, bool toright = false)
	{
		SetCost(lblFood, cost, CostConstants.COST_FOOD, PlayerProxy.Instance.Food);
		SetCost(lblWood, cost, CostConstants.COST_WOOD, PlayerProxy.Instance.Wood);
		SetCost(lblStone, cost, CostConstants.COST_STONE, PlayerProxy.Instance.Stone);
		SetCost(lblOre, cost, CostConstants.COST_ORE, PlayerProxy.Instance.Ore);
		List<string> items = new List<string>();
		if (itemIds != null) {
			foreach (int id in itemIds) {
				if (id > 0) {
					items.Add(ItemProxy.Instance.getGdsItemVO(id).name + " " + ItemProxy.Instance.getPlayerItemCount(id));
				}
			}
		}
		lblItem.text = string.Join("\n", items.ToArray());
		lblItem.gameObject.SetActive(items.Count > 0);
		lblItem.transform.SetSiblingIndex(toright ? 0 : transform.childCount - 1);
	}

	private static void SetCost(UILabel label, Dictionary<CostConstants, long> cost, CostConstants type, long have)
	{
		long need;
		cost.TryGetValue(type, out need);
		label.gameObject.SetActive(need > 0);
		label.text = need.FormatWithComma() + "/" + have.FormatWithComma();
		label.color = need > have ? Color.red : Color.white;
	}
}
