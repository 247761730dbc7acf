/*
 * Shows the building model for an alliance resource site by resource type. ShowSite first calls
 * Hide, which turns off all five models and the root, then reactivates the root and the model
 * matching the type; a type matching no case leaves only the empty root visible. The gold model is
 * optional and null-checked in both methods.
 */
using UnityEngine;

public class MapAllianceSite : MonoBehaviour
{
	public GameObject farm;
	public GameObject sawmill;
	public GameObject quarry;
	public GameObject mine;
	public GameObject gold;

	public void ShowSite (int type)
	{
		Hide ();
		gameObject.SetActive (true);

		switch ((MapTypeConstants)type) {
		case MapTypeConstants.FOOD:
			farm.SetActive (true);
			break;

		case MapTypeConstants.WOOD:
			sawmill.SetActive (true);
			break;

		case MapTypeConstants.STONE:
			quarry.SetActive (true);
			break;

		case MapTypeConstants.ORE:
			mine.SetActive (true);
			break;

		case MapTypeConstants.GOLD:
			if (gold != null) {
				gold.SetActive (true);
			}
			break;
		}
	}

	public void Hide ()
	{
		farm.SetActive (false);
		sawmill.SetActive (false);
		quarry.SetActive (false);
		mine.SetActive (false);
		if (gold != null) {
			gold.SetActive (false);
		}

		gameObject.SetActive (false);
	}
}
