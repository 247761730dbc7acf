using UnityEngine;

/// <summary>
/// The HUD's switch between the city, the map and the list of kingdoms, the coordinates search,
/// and the helper's and the small game's buttons in the city.
/// </summary>
public class SceneSwitch : MonoBehaviour
{
	public UIButton btnCity;
	public UIButton btnMap;
	public UIButton btnWorldList;
	public UIButton btnGpsList;
	public UIButton btnHelper;
	public UIButton btnSmallGame;
	public GameObject helperEffect;
	public GameObject tip;

	private bool showHelperEffect;

	/// <summary>
	/// The helper comes once the castle reaches its opening level.
	/// </summary>
	public void CheckHelper()
	{
		btnHelper.gameObject.SetActive(CityProxy.Instance.City.getCastleBuilding().level >= HelperProxy.GetOpenLevel());
	}

	public void ShowHideHelperEffect(bool show)
	{
		showHelperEffect = show;
		helperEffect.SetActive(show);
	}

	public void ShowHelper()
	{
		helperEffect.SetActive(showHelperEffect && btnHelper.gameObject.activeSelf);
	}

	public void HideHelper()
	{
		helperEffect.SetActive(false);
	}

	/// <summary>
	/// The small game opens after the first-time experience.
	/// </summary>
	public void CheckSmallGame()
	{
		btnSmallGame.gameObject.SetActive(MainGame.state == SceneState.CITY && PlayerProxy.Instance.FTEComplete);
	}

	/// <summary>
	/// The kingdoms' list is marked while the city stands in another kingdom.
	/// </summary>
	public void CheckTipState()
	{
		tip.SetActive(CityProxy.Instance.isCrossKVK());
	}
}
