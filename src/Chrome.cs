/*
 * Wires the HUD's buttons, once in Start, to private events that the mediator fills through the
 * Register and UnRegister pairs, so every click ends in a Raise call that does nothing while no
 * handler is registered. The mediator in turn drives the HUD through the public methods.
 * UpdateMarch and RemoveMarch keep one WorkerBar per busy march under workerBarTable, and
 * UpdateBuildingWorker sends a builder's job to the paid or the free builder bar. The other
 * methods toggle objects, set labels or show toasters. OnEnable asks for the window depth and then
 * the HUD's own depth to be set again, and updateWindowDepth puts the HUD panel one below the
 * lowest window panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;
using SELSAVIO.I18N;
using GKClient;

/// <summary>
/// The HUD over the city and the map: the player's avatar, resources and gold, the quest, the
/// marches and builders, the buttons to the screens and the switch between city and map. Its
/// buttons tell ChromeMediator through the events it registers; they are joined to them in
/// Start, where the prefab's inspector joined them.
/// </summary>
[Register(typeof(ChromeMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class Chrome : MonoBehaviour
{
	public GKAvatar avatar;
	public GKGold gold;
	public GKResource resource;
	public LeftLayout leftLayout;
	public RightLayout rightLayout;
	public ChromeLeft left;
	public GameObject right;
	public ChromeBottom bottom;
	public ChromeFloating floating;
	public SceneSwitch sceneSwitch;
	public ExpPowerFly expPowerFly;
	public ResourceFlyEffect mapExploreEffect;

	public UILabel lblWorldListTitle;
	public UIButton btnSettings;
	public UIButton btnTask;
	public UIButton btnItem;
	public UIButton btnMail;
	public UIButton btnAlliance;
	public GameObject allianceTipIco;
	public UIButton btnAllianceHelp;
	public UILabel lblAllianceHelp;
	public UIButton btnTroopInfo;
	public UIButton btnCityRss;
	public UIButton btnHospital;
	public UIButton btnGuidepost;
	public UIButton btnTower;
	public UIButton btnRes;
	public GameObject topMask;
	public GameObject fogArrow;
	public GameObject fogArrowList;
	public GameObject loadingIndicate;
	public UIPanel panel;

	// The march bars, one for each march, under the table.
	public UIGrid workerBarTable;
	/// <summary>
	/// Kept in step with the children of workerBarTable: UpdateMarch adds to both and RemoveMarch
	/// takes from both, each time found by march uid.
	/// </summary>
	private List<WorkerBar> workerBars = new List<WorkerBar>();

	/// <summary>
	/// Public events, so outside code can add itself with += directly, unlike the private events
	/// below.
	/// </summary>
	public event Action ShowSettingsHandler;
	public event Action ShowTroopInfoHandler;
	public event Action ShowCityRssHandler;
	public event Action ShowHospitalHandler;
	public event Action levelupFinishCheckHandler;
	public event Action UpdateChromeDepthHandler;
	public event Action OnHelpAllianceHandler;

	/// <summary>
	/// Private, so other classes reach these only through the Register and UnRegister methods
	/// further down.
	/// </summary>
	private event Action avatarEvent;
	private event Action<ItemTypeConstants> resourceEvent;
	private event Action goldEvent;
	private event Action questEvent;
	private event Action questLabelEvent;
	private event Action itemEvent;
	private event Action emailEvent;
	private event Action allianceEvent;
	private event Action offerEvent;
	private event Action<WorkerBar> updateWorkerEvent;
	private event Action<Worker> jumpFromWorkerEvent;
	private event Action<SceneState> switchSceneEvent;
	private event Action guidepostEvent;
	private event Action chatEvent;
	private event Action searchMapEvent;
	private event Action<Worker> freeBuilderWorkerEvent;
	private event Action<Worker> payBuilderWorkerEvent;
	private event Action updateWindowDepthEvent;
	private event Action iapEvent;
	private event Action throneWarEvent;
	private event Action chestEvent;
	private event Action iapRandomEvent;
	private event Action evaGiftEvent;
	private event Action activityEvent;
	private event Action dragonTravalEvent;
	private event Action topUpEvent;
	private event Action dailyIapEvent;
	private event Action kvkEvent;

	// In Start, once every part of the HUD has woken and built its own pieces.
	void Start()
	{
		// As in the prefab: the counts sit on their buttons (the unread mail's on the mail button).
		left.tipIco.transform.parent = btnMail.transform;
		// As a child, the label shows and hides with its button when SetAllianceHelpNumber toggles
		// it.
		lblAllianceHelp.transform.parent = btnAllianceHelp.transform;
		// UIEventListener's onClick is assigned with =, replacing any listener set before on that
		// object; the EventDelegate.Add lines instead append to the button's list.
		UIEventListener.Get(avatar.gameObject).onClick = go => Raise(avatarEvent);
		UIEventListener.Get(gold.gameObject).onClick = go => Raise(goldEvent);
		// The four resource icons share one event and pass which resource was tapped, e.g. the
		// stone icon passes STONE.
		UIEventListener.Get(resource.toggleFood.gameObject).onClick = go => Raise(resourceEvent, ItemTypeConstants.FOOD);
		UIEventListener.Get(resource.toggleWood.gameObject).onClick = go => Raise(resourceEvent, ItemTypeConstants.WOOD);
		UIEventListener.Get(resource.storeico.gameObject).onClick = go => Raise(resourceEvent, ItemTypeConstants.STONE);
		UIEventListener.Get(resource.oreico.gameObject).onClick = go => Raise(resourceEvent, ItemTypeConstants.ORE);
		// The task button and the quest button both raise the same questEvent.
		EventDelegate.Add(btnTask.onClick, () => Raise(questEvent));
		EventDelegate.Add(left.btnQuest.onClick, () => Raise(questEvent));
		EventDelegate.Add(leftLayout.transQuestTitle.GetComponent<UIButton>().onClick, () => Raise(questLabelEvent));
		EventDelegate.Add(btnItem.onClick, () => Raise(itemEvent));
		EventDelegate.Add(btnMail.onClick, () => Raise(emailEvent));
		EventDelegate.Add(btnAlliance.onClick, () => Raise(allianceEvent));
		EventDelegate.Add(rightLayout.btnOffer.onClick, () => Raise(offerEvent));
		// Goes through OnFreeBuilderClick, which hands on the worker only while it is busy.
		UIEventListener.Get(rightLayout.freeBuildingWorker.gameObject).onClick = go => OnFreeBuilderClick();
		// The worker is read at click time, so the handler gets whatever the paid bar holds then,
		// null included.
		UIEventListener.Get(rightLayout.payBuildingWorker.gameObject).onClick = go => Raise(payBuilderWorkerEvent, rightLayout.payBuildingWorker.worker);
		// Each switch button asks for the other scene: the city button raises MAP and the map
		// button raises CITY.
		EventDelegate.Add(sceneSwitch.btnCity.onClick, () => Raise(switchSceneEvent, SceneState.MAP));
		EventDelegate.Add(sceneSwitch.btnMap.onClick, () => Raise(switchSceneEvent, SceneState.CITY));
		EventDelegate.Add(sceneSwitch.btnWorldList.onClick, () => Raise(switchSceneEvent, SceneState.WORLD));
		EventDelegate.Add(sceneSwitch.btnGpsList.onClick, () => Raise(searchMapEvent));
		EventDelegate.Add(btnGuidepost.onClick, () => Raise(guidepostEvent));
		UIEventListener.Get(bottom.bottemChatView.gameObject).onClick = go => Raise(chatEvent);
		EventDelegate.Add(rightLayout.btnIap.onClick, () => Raise(iapEvent));
		EventDelegate.Add(rightLayout.btnThroneWar.onClick, () => Raise(throneWarEvent));
		EventDelegate.Add(rightLayout.btnChest.onClick, () => Raise(chestEvent));
		EventDelegate.Add(rightLayout.btnIapRandom.onClick, () => Raise(iapRandomEvent));
		EventDelegate.Add(rightLayout.btnEvaGift.onClick, () => Raise(evaGiftEvent));
		EventDelegate.Add(rightLayout.btnEvent.onClick, () => Raise(activityEvent));
		EventDelegate.Add(rightLayout.btnDragonTraval.onClick, () => Raise(dragonTravalEvent));
		EventDelegate.Add(rightLayout.btnTopUp.onClick, () => Raise(topUpEvent));
		EventDelegate.Add(rightLayout.btnDailyIap.onClick, () => Raise(dailyIapEvent));
		EventDelegate.Add(rightLayout.btnKVK.onClick, () => Raise(kvkEvent));
		EventDelegate.Add(btnSettings.onClick, () => Raise(ShowSettingsHandler));
		EventDelegate.Add(btnTroopInfo.onClick, () => Raise(ShowTroopInfoHandler));
		EventDelegate.Add(btnCityRss.onClick, () => Raise(ShowCityRssHandler));
		EventDelegate.Add(btnHospital.onClick, () => Raise(ShowHospitalHandler));
		EventDelegate.Add(btnAllianceHelp.onClick, () => Raise(OnHelpAllianceHandler));
		// Closing the level-up panel also runs the check in OnLevelupClose.
		EventDelegate.Add(floating.playerLevelup.btnClose.onClick, OnLevelupClose);
	}

	/// <summary>
	/// Coming up over the scene, the HUD has the windows and its own layers put in order again.
	/// </summary>
	void OnEnable()
	{
		// Window depth is raised before the HUD's own depth; with no handler registered, either
		// Raise does nothing.
		Raise(updateWindowDepthEvent);
		Raise(UpdateChromeDepthHandler);
	}

	/// <summary>
	/// The event's current delegate is passed by value, so a handler that unregisters during the
	/// call does not change the list being run; null means no subscriber.
	/// </summary>
	private static void Raise(Action handler)
	{
		if (handler != null)
		{
			handler();
		}
	}

	/// <summary>
	/// Same as Raise above, with one argument passed to every handler.
	/// </summary>
	private static void Raise<T>(Action<T> handler, T arg)
	{
		if (handler != null)
		{
			handler(arg);
		}
	}

	// An idle free builder has no job to show, so its handler gets none.
	private void OnFreeBuilderClick()
	{
		Worker worker = rightLayout.freeBuildingWorker.worker;
		// A null worker and an idle one both give null; only a busy worker is passed on.
		Raise(freeBuilderWorkerEvent, worker != null && worker.isBusy ? worker : null);
	}

	private void OnLevelupClose()
	{
		// The panel is hidden first, so the check runs with it already closed.
		floating.playerLevelup.gameObject.SetActive(false);
		Raise(levelupFinishCheckHandler);
	}

	/// <summary>
	/// Each pair adds or removes with += and -=; registering the same handler twice makes it run
	/// twice per click, and one -= removes one copy.
	/// </summary>
	public void RegisterAvatarEvent(Action handler) { avatarEvent += handler; }
	public void UnRegisterAvatarEvent(Action handler) { avatarEvent -= handler; }
	public void RegisterResourceEvent(Action<ItemTypeConstants> handler) { resourceEvent += handler; }
	public void UnRegisterResourceEvent(Action<ItemTypeConstants> handler) { resourceEvent -= handler; }
	public void RegisterGoldEvent(Action handler) { goldEvent += handler; }
	public void UnregisterGoldEvent(Action handler) { goldEvent -= handler; }
	public void RegisterQuestEvent(Action handler) { questEvent += handler; }
	public void UnRegisterQuestEvent(Action handler) { questEvent -= handler; }
	public void RegisterQuestLabelEvent(Action handler) { questLabelEvent += handler; }
	public void UnRegisterQuestLabelEvent(Action handler) { questLabelEvent -= handler; }
	public void RegisterItemEvent(Action handler) { itemEvent += handler; }
	public void UnRegisterItemEvent(Action handler) { itemEvent -= handler; }
	public void RegisterEmailEvent(Action handler) { emailEvent += handler; }
	public void UnRegisterEmailEvent(Action handler) { emailEvent -= handler; }
	public void RegisterAllianceEvent(Action handler) { allianceEvent += handler; }
	public void UnRegisterAllianceEvent(Action handler) { allianceEvent -= handler; }
	public void RegisterOfferEvent(Action handler) { offerEvent += handler; }
	public void UnRegisterOfferEvent(Action handler) { offerEvent -= handler; }
	public void RegisterUpdateWorkerEvent(Action<WorkerBar> handler) { updateWorkerEvent += handler; }
	public void UnRegisterUpdateWorkerEvent(Action<WorkerBar> handler) { updateWorkerEvent -= handler; }
	public void RegisterJumpFromWorkerEvent(Action<Worker> handler) { jumpFromWorkerEvent += handler; }
	public void UnRegisterJumpFromWorkerEvent(Action<Worker> handler) { jumpFromWorkerEvent -= handler; }
	public void RegisterSwitchSceneEvent(Action<SceneState> handler) { switchSceneEvent += handler; }
	public void UnRegisterSwitchSceneEvent(Action<SceneState> handler) { switchSceneEvent -= handler; }
	public void RegisterGuidepostEvent(Action handler) { guidepostEvent += handler; }
	public void UnRegisterGuidepostEvent(Action handler) { guidepostEvent -= handler; }
	public void RegisterChatEvent(Action handler) { chatEvent += handler; }
	public void UnRegisterChatEvent(Action handler) { chatEvent -= handler; }
	public void RegisterSearchMapEvent(Action handler) { searchMapEvent += handler; }
	public void UnRegisterSearchMapEvent(Action handler) { searchMapEvent -= handler; }
	public void RegisterFreeBuilderWorker(Action<Worker> handler) { freeBuilderWorkerEvent += handler; }
	public void UnRegisterFreeBuilderWorker(Action<Worker> handler) { freeBuilderWorkerEvent -= handler; }
	public void RegisterPayBuilderWorker(Action<Worker> handler) { payBuilderWorkerEvent += handler; }
	public void UnRegisterPayBuilderWorker(Action<Worker> handler) { payBuilderWorkerEvent -= handler; }
	public void RegisterUpdateWindowDepthHandler(Action handler) { updateWindowDepthEvent += handler; }
	public void UnRegisterUpdateWindowDepthHandler(Action handler) { updateWindowDepthEvent -= handler; }
	public void RegisterIapEvent(Action handler) { iapEvent += handler; }
	public void UnRegisterIapEvent(Action handler) { iapEvent -= handler; }
	public void RegisterThroneWarEvent(Action handler) { throneWarEvent += handler; }
	public void UnRegisterThroneWarEvent(Action handler) { throneWarEvent -= handler; }
	public void RegisterChestEvent(Action handler) { chestEvent += handler; }
	public void UnRegisterChestEvent(Action handler) { chestEvent -= handler; }
	public void RegisterIapRandomEvent(Action handler) { iapRandomEvent += handler; }
	public void UnRegisterIapRandomEvent(Action handler) { iapRandomEvent -= handler; }
	public void RegisterEvaGiftEvent(Action handler) { evaGiftEvent += handler; }
	public void UnRegisterEvaGiftEvent(Action handler) { evaGiftEvent -= handler; }
	public void RegisterActivityEvent(Action handler) { activityEvent += handler; }
	public void UnRegisterActivityEvent(Action handler) { activityEvent -= handler; }
	public void RegisterDragonTraval(Action handler) { dragonTravalEvent += handler; }
	public void UnRegisterDragonTraval(Action handler) { dragonTravalEvent -= handler; }
	public void RegisterTopUpEvent(Action handler) { topUpEvent += handler; }
	public void UnRegisterTopUpEvent(Action handler) { topUpEvent -= handler; }
	public void RegisterDailyIapEvent(Action handler) { dailyIapEvent += handler; }
	public void UnRegisterDailyIapEvent(Action handler) { dailyIapEvent -= handler; }
	public void RegisterKVKEvent(Action handler) { kvkEvent += handler; }
	public void UnRegisterKVKEvent(Action handler) { kvkEvent -= handler; }

	/// <summary>
	/// The map point at the middle of the screen, where a search starts.
	/// </summary>
	public int WorldX
	{
		// Read from the map's hex layer on each get, so it follows the view as it moves; nothing
		// is cached here.
		get { return MainGame.Instance.map.hexLayer.viewX; }
	}

	public int WorldY
	{
		get { return MainGame.Instance.map.hexLayer.viewY; }
	}

	/// <summary>
	/// A bar for each march under way (a free march slot has none), in the order given; a bar's
	/// button speeds its march up or calls it back, and a tap on the bar goes to the march on the
	/// map.
	/// </summary>
	public void UpdateMarch(List<Worker> workers)
	{
		// Only busy workers get or update a bar; a march that stopped keeps its bar until
		// RemoveMarch is called with its uid.
		foreach (Worker worker in workers.FindAll(w => w.isBusy))
		{
			// Bars are matched by uid, so calling this again with the same marches updates them in
			// place instead of adding new ones.
			WorkerBar bar = workerBars.Find(b => b.worker.uid == worker.uid);
			if (bar == null)
			{
				GameObject go = new GameObject("march_" + worker.uid);
				// false keeps the new object's local position, rotation and scale instead of its
				// world ones.
				go.transform.SetParent(workerBarTable.transform, false);
				bar = go.AddComponent<WorkerBar>();
				// bar is declared inside the loop, so each closure keeps its own bar, and
				// bar.worker is read at click time, giving the worker last set by SetWorker.
				UIEventListener.Get(go).onClick = target => Raise(jumpFromWorkerEvent, bar.worker);
				EventDelegate.Add(bar.btn.onClick, () => Raise(updateWorkerEvent, bar));
				workerBars.Add(bar);
			}
			// New and existing bars alike take the worker's current state.
			bar.SetWorker(worker);
		}
		// Laid out once, after all bars are added or updated.
		workerBarTable.Reposition();
	}

	public void RemoveMarch(long uid)
	{
		WorkerBar bar = workerBars.Find(b => b.worker.uid == uid);
		if (bar != null)
		{
			workerBars.Remove(bar);
			// Destroy takes effect only at the end of the frame, so the bar is detached first to
			// keep it out of the Reposition below.
			bar.transform.parent = null;
			Destroy(bar.gameObject);
		}
		// Runs even when no bar had that uid.
		workerBarTable.Reposition();
	}

	/// <summary>
	/// The paid builder shows the job given to it by the pay notification; any other job is the
	/// free builder's.
	/// </summary>
	public void UpdateBuildingWorker(Worker worker)
	{
		BuildingWorkerBar pay = rightLayout.payBuildingWorker;
		// Matched by id, not uid; with no paid worker every job goes to the free bar.
		if (pay.worker != null && pay.worker.id == worker.id)
		{
			pay.ActivePayWorker(worker);
		}
		else
		{
			rightLayout.freeBuildingWorker.SetWorker(worker);
		}
	}

	public void SetWorkerBar(bool show)
	{
		// Hides or shows every march bar at once without changing workerBars.
		workerBarTable.gameObject.SetActive(show);
	}

	/// <summary>
	/// The bars of the player's marches as they now stand (those the start read among them).
	/// </summary>
	public void UpdateWorkerBarTable()
	{
		UpdateMarch(CityProxy.Instance.GetWorkers(WorkerType.MARCH));
	}

	public void SetAllianceHelpNumber(int count)
	{
		lblAllianceHelp.text = count.ToString();
		// The label is set even for zero, but the button, with the label under it, hides when
		// count is zero or below.
		btnAllianceHelp.gameObject.SetActive(count > 0);
	}

	// The arrow to the player's fog towers on the map, and their list.
	public void ShowFogArrow()
	{
		// Shown only while the fog proxy holds at least one viewpoint.
		fogArrow.SetActive(MapFogProxy.Instance.viewpoints.Count > 0);
	}

	public void HideFogArrow()
	{
		fogArrow.SetActive(false);
	}

	public void HideFogArrowList()
	{
		fogArrowList.SetActive(false);
	}

	public void showLoadingIndicate(bool show)
	{
		loadingIndicate.SetActive(show);
	}

	public void showResearchFinishedToaster(string id)
	{
		// The research name is looked up by a key built from id, e.g. id "x" uses
		// "research.x.name", and goes into the toaster text as name.
		ToasterProxy.Instance.ShowToaster(I18n.T("toaster.research.finish", new Dictionary<string, object> { { "name", I18n.T("research." + id + ".name") } }), ToasterIconConstants.RESEARCH);
	}

	public void showHospitalFinishedToaster(string id)
	{
		// id is passed on as the count parameter of the text, as it stands.
		ToasterProxy.Instance.ShowToaster(I18n.T("toaster.hospital.finish", new Dictionary<string, object> { { "count", id } }), ToasterIconConstants.HOSPITAL);
	}

	/// <summary>
	/// The windows stay over the HUD: the HUD's panel goes just under the lowest of the frame's.
	/// </summary>
	public void updateWindowDepth()
	{
		// int.MaxValue marks that no panel has been seen yet.
		int lowest = int.MaxValue;
		// GetComponentsInChildren skips inactive objects by default, so hidden windows don't
		// count.
		foreach (UIPanel window in GKFrameManager.Instance.GKFrame.GetComponentsInChildren<UIPanel>())
		{
			lowest = Mathf.Min(lowest, window.depth);
		}
		// With no panel under the frame, the HUD depth is left as it is. Example: window depths
		// 10, 5 and 20 give lowest 5 and a HUD depth of 4.
		if (lowest != int.MaxValue)
		{
			panel.depth = lowest - 1;
		}
	}
}
