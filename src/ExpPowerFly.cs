using UnityEngine;

/// <summary>
/// The experience and power the player just won, shown for a second over the HUD.
/// </summary>
public class ExpPowerFly : MonoBehaviour
{
	public UILabel lblExp;
	public UILabel lblPower;

	void Awake()
	{
		Hide();
	}

	public void expPowerFly(long diffExp, long diffPower)
	{
		Show(lblExp, diffExp);
		Show(lblPower, diffPower);
		CancelInvoke("Hide");
		Invoke("Hide", 1f);
	}

	private void Show(UILabel label, long diff)
	{
		if (diff > 0)
		{
			label.text = "+" + diff.FormatWithComma();
			label.gameObject.SetActive(true);
		}
	}

	private void Hide()
	{
		lblExp.gameObject.SetActive(false);
		lblPower.gameObject.SetActive(false);
	}
}
