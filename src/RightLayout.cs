using UnityEngine;

/// <summary>
/// The HUD's right column: the buttons to the packs on sale and the events, the throne war and
/// the travelling dragon, and the two builders (the free one and the paid second one).
/// </summary>
public class RightLayout : MonoBehaviour
{
	public UIButton btnIap;
	public UILabel lblIap;
	public UIButton btnIapRandom;
	public UIButton btnDailyIap;
	public UIButton btnTopUp;
	public UIButton btnChest;
	public UIButton btnEvent;
	public UIButton btnEvaGift;
	public UIButton btnKVK;
	public UIButton btnOffer;
	public UIButton btnThroneWar;
	public UIButton btnDragonTraval;
	public BuildingWorkerBar freeBuildingWorker;
	public BuildingWorkerBar payBuildingWorker;

	void Awake()
	{
		// As in the prefab: the count of packs sits on the packs button.
		lblIap.transform.parent = btnIap.transform;
	}

	public void SetIapButtonVisible(bool visible)
	{
		btnIap.gameObject.SetActive(visible);
	}

	public void SetIapRandomButtonVisible(bool visible)
	{
		btnIapRandom.gameObject.SetActive(visible);
	}

	public void SetDailyIapButtonVisible(bool visible)
	{
		btnDailyIap.gameObject.SetActive(visible);
	}

	public void SetTopUpButtonVisible(bool visible)
	{
		btnTopUp.gameObject.SetActive(visible);
	}

	public void SetChestButtonVisible(bool visible)
	{
		btnChest.gameObject.SetActive(visible);
	}

	public void SetEventButtonVisible(bool visible)
	{
		btnEvent.gameObject.SetActive(visible);
	}

	public void SetKVKBbuttonVisible(bool visible)
	{
		btnKVK.gameObject.SetActive(visible);
	}

	public void SetThroneWarButtonVisible(bool visible)
	{
		btnThroneWar.gameObject.SetActive(visible);
	}

	public void SetDragonTravalButtonVisible(bool visible)
	{
		btnDragonTraval.gameObject.SetActive(visible);
	}

	/// <summary>
	/// The packs button shows while packs are on sale, with how many there are.
	/// </summary>
	public void OnIapChange()
	{
		int count = PaymentProxy.Instance.iapList.Count;
		lblIap.text = count.ToString();
		btnIap.gameObject.SetActive(count > 0);
	}

	public void OnIapRandomChange()
	{
		btnIapRandom.gameObject.SetActive(PaymentProxy.Instance.iapRandomList.Count > 0);
	}

	/// <summary>
	/// Asks the server for the packs on sale again, and shows them when they come.
	/// </summary>
	public void timeRefreshIapList()
	{
		NetProxy.Instance.OnIapList(OnIapChange);
	}

	public void timeRefreshIapRandomList()
	{
		NetProxy.Instance.OnIapList(OnIapRandomChange);
	}
}
