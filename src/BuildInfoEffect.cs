using UnityEngine;

/// <summary>
/// What a troop building's level gives, in the build panel: the power of its level and of the
/// next. SetData returns the block's height.
/// </summary>
public class BuildInfoEffect : MonoBehaviour
{
	public UILabel lblPower;

	public int SetData(BuildingVO buildVO)
	{
		int power = GDSManager.Instance.GetBuildingGDS(buildVO.type_id).POWER;
		lblPower.text = SELSAVIO.I18N.I18n.T("common.power") + ": " + power * buildVO.level + " > " + power * (buildVO.level + 1);
		return lblPower.height;
	}
}
