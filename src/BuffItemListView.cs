using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;

/// <summary>
/// The buff page of the player's buff window (its tab id is tab): each buff the player has on,
/// with its name and the time it has left.
/// </summary>
public class BuffItemListView : GKContent
{
	public int tab;
	public UILabel lblBuffs;

	public override void Show(object data, bool isBack = false)
	{
		base.Show(data, isBack);
		List<string> lines = new List<string>();
		foreach (BuffVO buff in BuffProxy.Instance.getAllPlayerBuffs()) {
			if (buff.status == BuffVO.STATUS_ON) {
				lines.Add(BuffProxy.Instance.getBuffName(buff.subType) + "  " + Formatter.FormatTime(buff.end_time - Settings.ServerTime));
			}
		}
		lblBuffs.text = string.Join("\n", lines.ToArray());
	}
}
