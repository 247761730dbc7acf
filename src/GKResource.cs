using UnityEngine;

/// <summary>
/// The chrome's resource bar: each resource's amount beside its icon (the child "ico" of the
/// label's parent), the power, and for a second a "+N" over an amount that has just grown.
/// </summary>
public class GKResource : MonoBehaviour
{
	public UILabel lblFood;
	public UILabel lblWood;
	public UILabel lblStone;
	public UILabel lblOre;
	public UILabel lblSliver;
	public UILabel lblPower;
	public UILabel lblDiff;

	public UIToggle toggleFood;
	public UIToggle toggleWood;
	public UISprite storeico;
	public UISprite oreico;
	public UIGrid grid;

	public TweenColor[] collectPowerEffects;

	void Awake()
	{
		// As in the prefab: food and wood are toggles, each holding its icon and its amount.
		Entry(toggleFood.transform, lblFood, "ico_food");
		Entry(toggleWood.transform, lblWood, "ico_wood");
	}

	private void Entry(Transform toggle, UILabel label, string spriteName)
	{
		GameObject ico = new GameObject("ico");
		ico.transform.SetParent(toggle, false);
		ico.AddComponent<UISprite>().spriteName = spriteName;
		label.transform.parent = toggle;
	}

	public void SetFood(string value, long diff)
	{
		Set(lblFood, value, diff);
	}

	public void SetWood(string value, long diff)
	{
		Set(lblWood, value, diff);
	}

	public void SetStone(string value, long diff)
	{
		Set(lblStone, value, diff);
	}

	public void SetOre(string value, long diff)
	{
		Set(lblOre, value, diff);
	}

	public void SetSliver(string value, long diff)
	{
		Set(lblSliver, value, diff);
	}

	public void SetPower(string value, long diff)
	{
		Set(lblPower, value, diff);
	}

	/// <summary>
	/// Lays the entries out again after their amounts changed width.
	/// </summary>
	public void UpdateRes()
	{
		grid.Reposition();
	}

	private void Set(UILabel label, string value, long diff)
	{
		label.text = value;
		if (diff > 0) {
			lblDiff.text = "+" + diff.FormatWithComma();
			lblDiff.transform.position = label.transform.position;
			lblDiff.gameObject.SetActive(true);
			CancelInvoke("HideDiff");
			Invoke("HideDiff", 1f);
		}
	}

	private void HideDiff()
	{
		lblDiff.gameObject.SetActive(false);
	}
}
