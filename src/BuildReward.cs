using UnityEngine;

/// <summary>
/// What building the next level rewards, in the build panel: the power it adds to the player's.
/// </summary>
public class BuildReward : MonoBehaviour
{
	public UILabel lblPower;

	public void SetData(BuildingVO buildVO, BuildingVO nextBuildVO)
	{
		int power = GDSManager.Instance.GetBuildingGDS(buildVO.type_id).POWER;
		lblPower.text = "+" + (power * (nextBuildVO.level - buildVO.level)).FormatWithComma() + " " + SELSAVIO.I18N.I18n.T("common.power");
	}
}
