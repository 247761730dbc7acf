using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a building gives, in the build panel: each property of its table row at its level and at
/// the next. SetData returns the block's height.
/// </summary>
public class BuildEffect : MonoBehaviour
{
	public UILabel lblEffect;

	public int SetData(BuildingVO buildVO)
	{
		BuildingVO next = new BuildingVO(buildVO.city) { type_id = buildVO.type_id, level = buildVO.level + 1 };
		Dictionary<PropertyConstants, float> now = buildVO.effects;
		List<string> lines = new List<string>();
		foreach (KeyValuePair<PropertyConstants, float> kv in next.effects) {
			float current;
			now.TryGetValue(kv.Key, out current);
			lines.Add(SELSAVIO.I18N.I18n.T("property." + kv.Key.ToString().ToLower()) + ": " + current + " > " + kv.Value);
		}
		lblEffect.text = string.Join("\n", lines.ToArray());
		return lblEffect.height;
	}
}
