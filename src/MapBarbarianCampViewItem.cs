/*
 * One troop-list row with up to two entries; each array shows element 0 as text and passes element
 * 1 as a number, and a null right array hides the right slot, as for the last row of an odd count.
 */
using UnityEngine;

public class MapBarbarianCampViewItem : ViewListItem
{
	public static string TypeName = "MapBarbarianCampViewItem";
	public EmbassyVIewLittleItem left;
	public EmbassyVIewLittleItem right;

	public override string Type {
		get {
			return TypeName;
		}
	}
	
	public void SetData (int[] leftdata, int[] rightdata)
	{
		left.setData (leftdata[0].ToString(), leftdata[1], true);
		if (rightdata == null) {
			right.gameObject.SetActive (false);
		} else {
			right.gameObject.SetActive (true);
			right.setData (rightdata[0].ToString(), rightdata[1], false);
		}
	}
}
