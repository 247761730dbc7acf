using UnityEngine;

/// <summary>
/// The player's gold on the HUD, with a "+N" for a second after it grew.
/// </summary>
public class GKGold : MonoBehaviour
{
	public UISprite goldico;
	public UILabel lblGold;
	public UILabel lblDiff;

	public void SetGold(string value, int diff)
	{
		lblGold.text = value;
		if (diff > 0)
		{
			lblDiff.text = "+" + diff.FormatWithComma();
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
