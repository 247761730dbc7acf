/*
 * Connects the main HUD view (Chrome) to the rest of the game through the mediator pattern.
 * OnRegister subscribes handler methods to the view's click events and ends with InitChrome, and
 * OnRemove unsubscribes the same set. Click handlers mostly open dialogs through GKFrameManager,
 * call proxy singletons or NetProxy, or send notifications. ListNotificationInterests maps
 * notification names to methods that refresh parts of the HUD, such as resources, worker bars, the
 * quest label, the unread mail badge and rally toasters. SwitchChromeView writes MainGame.state
 * and toggles which widgets show in the city and on the map, so handlers that read MainGame.state
 * see whatever scene it last set.
 */
using SELSAVIO.MVC;
using UnityEngine;
using SELSAVIO;
using GKClient;
using GKView;
using GKServer;
using System.Collections;
using System.Collections.Generic;
using SELSAVIO.I18N;
using System;

/// <summary>
/// Declares no instance fields beyond the NAME constant; all state it touches lives in the Chrome
/// view and in proxy singletons such as PlayerProxy, CityProxy and TaskProxy.
/// </summary>
public class ChromeMediator : Mediator
{
	public const string NAME = "ChromeMediator";
	/// <summary>
	/// The view component is expected to be a Chrome. Every accessor below casts it with as, so any
	/// other object makes them yield null, and the first member access on the result throws a
	/// NullReferenceException.
	/// </summary>
	public ChromeMediator(object viewComponent) : base(NAME, viewComponent) { }
	/// <summary>
	/// Reads the singleton on each access, so the property always reflects the current
	/// PlayerProxy.Instance rather than a copy taken at construction.
	/// </summary>
	public PlayerProxy Player { get { return PlayerProxy.Instance; } }
	/// <summary>
	/// gold, avatar and Chrome repeat the cast on every call; nothing is cached, so they stay valid
	/// even if ViewComponent is replaced.
	/// </summary>
	public GKGold gold { get { return (ViewComponent as Chrome).gold; } }
	public GKAvatar avatar { get { return (ViewComponent as Chrome).avatar; } }
	public Chrome Chrome { get { return ViewComponent as Chrome; } }

	/// <summary>
	/// Subscribes one handler per HUD event and calls InitChrome last, so the first fill of avatar,
	/// resources and the mail badge runs once all handlers are attached. Each subscription has a
	/// matching removal in OnRemove; a new event added here needs the same pair there, or the view
	/// will still call into this mediator after it is removed.
	/// </summary>
	public override void OnRegister()
	{
		Chrome.RegisterAvatarEvent(ClickAvatarHandler);
		Chrome.RegisterResourceEvent(ShowResQuickGetHandler);
		Chrome.RegisterGoldEvent(ShowPaymentHandler);
		Chrome.RegisterQuestEvent(ClickQuestHandler);
		Chrome.RegisterQuestLabelEvent(ClickQuestLabelHandler);
		Chrome.RegisterItemEvent(ClickItemHandler);
		Chrome.RegisterEmailEvent(ClickEmailHandler);
		Chrome.RegisterAllianceEvent(ClickAllianceHandler);
		Chrome.RegisterOfferEvent(ClickOfferHandler);
		Chrome.RegisterUpdateWorkerEvent(OnWorkerBarButtonClickHandler);
		Chrome.RegisterJumpFromWorkerEvent(OnWorkerBarClickHandler);
		Chrome.RegisterSwitchSceneEvent(SwitchSceneHandler);
		Chrome.RegisterGuidepostEvent(OnArrowClickHandler);
		Chrome.RegisterChatEvent(ClickChatHandler);
		Chrome.RegisterSearchMapEvent(OnSearchMapHandler);
		Chrome.RegisterFreeBuilderWorker(OnFreeBuilderWorkerHandler);
		Chrome.RegisterPayBuilderWorker(OnPayBuilderWorkerHandler);
		Chrome.RegisterUpdateWindowDepthHandler(UpdateWindowDepthHandler);
		Chrome.RegisterIapEvent(ClickIapHandler);
		Chrome.RegisterThroneWarEvent(ClickThroneWarHandler);
		Chrome.RegisterChestEvent(ClickChestHandler);
		Chrome.RegisterIapRandomEvent(ClickIapRandomHandler);
		// These seven members are joined with += rather than through Register methods, and
		// OnRemove detaches them with -= in the same order.
		Chrome.ShowSettingsHandler += ShowSettingsHandler;
		Chrome.ShowTroopInfoHandler += ShowTroopInfoHandler;
		Chrome.ShowCityRssHandler += ShowCityRssHandler;
		Chrome.ShowHospitalHandler += ShowHospitalHandler;
		Chrome.levelupFinishCheckHandler += levelupViewFinishCheck;
		Chrome.UpdateChromeDepthHandler += UpdateChromeDepth;
		Chrome.OnHelpAllianceHandler += OnHelpAllianceHandler;
		Chrome.RegisterEvaGiftEvent (ClickEvaGiftHandler);
		Chrome.RegisterActivityEvent (ClickActivityEventHandler);
		Chrome.RegisterDragonTraval (ClickDragonTraval);
		Chrome.RegisterTopUpEvent (ClickTopUpHandler);
		Chrome.RegisterDailyIapEvent (ClickDailyIapHandler);
		Chrome.RegisterKVKEvent (ClickKVKHandler);
		InitChrome();
	}

	/// <summary>
	/// Mirrors OnRegister one for one using the same method groups. Delegate removal with -=
	/// matches on target and method, so each line must name exactly the handler that was added.
	/// </summary>
	public override void OnRemove()
	{
		Chrome.UnRegisterAvatarEvent(ClickAvatarHandler);
		Chrome.UnRegisterResourceEvent(ShowResQuickGetHandler);
		Chrome.UnregisterGoldEvent(ShowPaymentHandler);
		Chrome.UnRegisterQuestEvent(ClickQuestHandler);
		Chrome.UnRegisterQuestLabelEvent(ClickQuestLabelHandler);
		Chrome.UnRegisterItemEvent(ClickItemHandler);
		Chrome.UnRegisterEmailEvent(ClickEmailHandler);
		Chrome.UnRegisterAllianceEvent(ClickAllianceHandler);
		Chrome.UnRegisterOfferEvent(ClickOfferHandler);
		Chrome.UnRegisterUpdateWorkerEvent(OnWorkerBarButtonClickHandler);
		Chrome.UnRegisterJumpFromWorkerEvent(OnWorkerBarClickHandler);
		Chrome.UnRegisterSwitchSceneEvent(SwitchSceneHandler);
		Chrome.UnRegisterGuidepostEvent(OnArrowClickHandler);
		Chrome.UnRegisterChatEvent(ClickChatHandler);
		Chrome.UnRegisterSearchMapEvent(OnSearchMapHandler);
		Chrome.UnRegisterFreeBuilderWorker(OnFreeBuilderWorkerHandler);
		Chrome.UnRegisterPayBuilderWorker(OnPayBuilderWorkerHandler);
		Chrome.UnRegisterUpdateWindowDepthHandler(UpdateWindowDepthHandler);
		Chrome.UnRegisterIapEvent(ClickIapHandler);
		Chrome.UnRegisterThroneWarEvent(ClickThroneWarHandler);
		Chrome.UnRegisterChestEvent(ClickChestHandler);
		Chrome.UnRegisterIapRandomEvent(ClickIapRandomHandler);
		Chrome.ShowSettingsHandler -= ShowSettingsHandler;
		Chrome.ShowTroopInfoHandler -= ShowTroopInfoHandler;
		Chrome.ShowCityRssHandler -= ShowCityRssHandler;
		Chrome.ShowHospitalHandler -= ShowHospitalHandler;
		Chrome.levelupFinishCheckHandler -= levelupViewFinishCheck;
		Chrome.UpdateChromeDepthHandler -= UpdateChromeDepth;
		Chrome.OnHelpAllianceHandler -= OnHelpAllianceHandler;
		Chrome.UnRegisterEvaGiftEvent (ClickEvaGiftHandler);
		Chrome.UnRegisterActivityEvent (ClickActivityEventHandler);
		Chrome.UnRegisterDragonTraval (ClickDragonTraval);
		Chrome.UnRegisterTopUpEvent (ClickTopUpHandler);
		Chrome.UnRegisterDailyIapEvent (ClickDailyIapHandler);
		Chrome.UnRegisterKVKEvent (ClickKVKHandler);
	}



	private void ClickAvatarHandler()
	{
		// The dialog receives the current player's API info object as its data, read fresh at
		// click time.
		ApiPlayerInfoVO playerInfoVO = PlayerProxy.Instance.getApiPlayerInfoVO();
		GKFrameManager.Instance.Show("playerinfoview_dialog", "player_info_view", playerInfoVO);
	}

	/// <summary>
	/// Does not open the panel itself; it sends a ResQuickGetNotication, and ShowResQuickGet is the
	/// handler this mediator lists for res_quick_get.
	/// </summary>
	private void ShowResQuickGetHandler(ItemTypeConstants itemType)
	{
		SendNotification(new ResQuickGetNotication(itemType));
	}

	private void ShowPaymentHandler()
	{
		// Opens the payment view on its NORMAL type; ClickIapHandler opens the same view on GIFT.
		Utils.ShowPaymentView(IAPViewTypeConstants.NORMAL);
	}

	private void ClickQuestHandler()
	{
		GKFrameManager.Instance.Show("taskview_dialog", "taskview_content");
	}

	/// <summary>
	/// Acts on the task shown in the quest label. A completed task is claimed: rewards fly to the
	/// HUD and the accept request goes to the server. An incomplete task either runs the
	/// recommended goto or opens the full task dialog. Nothing happens when no task is recommended.
	/// </summary>
	private void ClickQuestLabelHandler()
	{
		if (Chrome.leftLayout.currentRecommendTask != null)
		{
			// 如果任务已经完成
			if (TaskProxy.Instance.isTaskCompleted(Chrome.leftLayout.currentRecommendTask))
			{
				// The title button stays disabled for the duration of the claim; a tap while it is
				// already disabled returns early, so a second tap cannot send the accept request
				// twice.
				UIButton btn = Chrome.leftLayout.transQuestTitle.GetComponent<UIButton>();
				if (btn.state == UIButtonColor.State.Disabled)
				{
					return;
				}
				if (btn != null)
				{
					Utils.disabledButton(btn);
				}
				// The id used both for the reward lookup and for the accept call comes from
				// getCompletedTaskId on the recommended task.
				int realTaskID = Chrome.leftLayout.currentRecommendTask.getCompletedTaskId();
				// A linear search of the task table. If no row matches, no animation plays, but
				// the accept request below is still sent.
				TaskGDS gds = TaskProxy.Instance.taskGDS.Find(t => t.mission_id == realTaskID);
				if (gds != null)
				{	
					// Each entry is {type, amount} for resources or {ITEM, item id, count} for
					// items, and zero or negative fields are skipped. A row with reward_wood 500
					// and item_id1 7 with item_count1 2 yields two entries, {WOOD, 500} and {ITEM,
					// 7, 2}, in that order: resources first, then item slots 1 to 4.
					List<long[]> animationRewardList = new List<long[]>();
					if (gds.reward_wood > 0)
					{
						animationRewardList.Add(new long[]{(int)TaskRewardType.WOOD,gds.reward_wood});	
					}
					if (gds.reward_food > 0)
					{
						animationRewardList.Add(new long[]{(int)TaskRewardType.FOOD,gds.reward_food});	
					}
					if (gds.reward_stone > 0)
					{
						animationRewardList.Add(new long[]{(int)TaskRewardType.STONE,gds.reward_stone});	
					}
					if (gds.reward_ore > 0)
					{
						animationRewardList.Add(new long[]{(int)TaskRewardType.ORE,gds.reward_ore});	
					}
					if (gds.reward_silver > 0)
					{
						animationRewardList.Add(new long[]{(int)TaskRewardType.SILVER,gds.reward_silver});	
					}
					if (gds.reward_gold > 0)
					{
						animationRewardList.Add(new long[]{(int)TaskRewardType.GOLD,gds.reward_gold});	
					}
					if (gds.reward_clan > 0)
					{
						animationRewardList.Add(new long[]{(int)TaskRewardType.CLAN,gds.reward_clan});	
					}
					if(gds.item_id1 > 0)
					{
						animationRewardList.Add(new long[]{(int)TaskRewardType.ITEM,gds.item_id1,gds.item_count1});
					}
					if(gds.item_id2 > 0)
					{
						animationRewardList.Add(new long[]{(int)TaskRewardType.ITEM,gds.item_id2,gds.item_count2});
					}
					if(gds.item_id3 > 0)
					{
						animationRewardList.Add(new long[]{(int)TaskRewardType.ITEM,gds.item_id3,gds.item_count3});
					}
					if(gds.item_id4 > 0)
					{
						animationRewardList.Add(new long[]{(int)TaskRewardType.ITEM,gds.item_id4,gds.item_count4});
					}
					
					// Rewards are laid out in a row centred on x = 0 and spaced 150 units scaled
					// by the chrome UI root. With 3 rewards and a scale of 0.01 the offset is 1.5,
					// the first flight starts at x = -1.5, and the loop moves on to 0 and then
					// 1.5.
					int rewardCount = animationRewardList.Count;
					float world_offset = 150f * Utils.getChromeUIRootScale();// 每个物体的偏移量
					Vector3 startPosition = Vector3.zero;
					startPosition.x -= (rewardCount - 1) * .5f * world_offset;
					// Every flight starts at the height of the quest widget.
					startPosition.y = Chrome.leftLayout.transQuest.position.y;

					string iconString = null;
					Vector3 iconPosition = Vector3.zero;
					Texture itemIconTexture = null;
					// For each reward the switch picks the flight target: the HUD icon of the
					// matching resource, the avatar icon for CLAN, and the gold counter for both
					// SILVER and GOLD. Items load their icon texture instead of taking a position.
					foreach (long[] reward in animationRewardList)
					{
						TaskRewardType type = (TaskRewardType)(int)reward[0];
						iconString = TaskProxy.Instance.getRewardIcoString(type);
						switch (type)
						{
						case TaskRewardType.ITEM:
							string iconName = ItemProxy.Instance.getItemIconName (Convert.ToInt32 (reward [1]));
							if (!string.IsNullOrEmpty (iconName))
							{
								// The load callback stores the texture in itemIconTexture, which
								// the ITEM branch below passes to collectionItems.
								ItemProxy.Instance.loadItemIconTexture2D (ItemProxy.Instance.getItemIconPath (iconName), (receive) => {
									itemIconTexture = receive;
								});
							}
							break;
						case TaskRewardType.WOOD:
							iconPosition = Chrome.resource.toggleWood.transform.Find ("ico").position;
							break;
						case TaskRewardType.FOOD:
							iconPosition = Chrome.resource.toggleFood.transform.Find ("ico").position;
							break;
						case TaskRewardType.STONE:
							iconPosition = Chrome.resource.storeico.transform.position;
							break;
						case TaskRewardType.ORE:
							iconPosition = Chrome.resource.oreico.transform.position;
							break;
						case TaskRewardType.CLAN:
							iconPosition = Chrome.avatar.avatarIco.transform.position;
							break;
						case TaskRewardType.SILVER:
						case TaskRewardType.GOLD:
							iconPosition = Chrome.gold.goldico.transform.position;
							break;
						}
						// There are three animation paths. Items fly with their texture and count.
						// The four gatherable resources use the map explore effect with the whole
						// reward array and 7f. Silver, gold and clan fly to the position chosen
						// above with their amount.
						if(type == TaskRewardType.ITEM)
						{
							Utils.collectionItems (startPosition, itemIconTexture, Convert.ToInt32 (reward [2]));
						}
						else if (type == TaskRewardType.WOOD || type == TaskRewardType.FOOD || type == TaskRewardType.STONE || type == TaskRewardType.ORE)
						{
							Chrome.mapExploreEffect.PlayCollectResAnim(startPosition, reward, 7f);
						}else
						{
							Utils.collectionItems (startPosition, iconPosition, iconString, Convert.ToInt32 (reward [1]));
						}
						// Moves to the next slot so neighbouring rewards do not overlap.
						startPosition.x += world_offset;
					}
				}

				// Both callbacks re-enable the title button, so whichever one NetProxy invokes
				// brings the button back. The reward animation has already started before either
				// runs.
				NetProxy.Instance.OnAcceptTask(realTaskID, () =>
				{
					if (btn != null)
					{
						Utils.enabledButton(btn);
					}
				}, 
				() =>
                {
                    if (btn != null)
					{
						Utils.enabledButton(btn);
                    }
				});
			}
			else
			{
				//如果recommendTask任务可以接收
				if (Chrome.leftLayout.currentRecommendTask.ApiTaskVO.status == 0)
				{
					// Status 0 sends the player toward the task's target through recommendedGoto;
					// any other status falls back to opening the full task dialog.
					TaskProxy.Instance.recommendedGoto(Chrome.leftLayout.currentRecommendTask);
				}
				else
				{
					ClickQuestHandler();
				}
			}	
		}
	}

	/// <summary>
	/// Refreshes the quest label only while it is active. A null argument, as FinishFTE passes,
	/// asks setQuest to move on to the next task; a real notification keeps the current one.
	/// </summary>
	private void updateTaskList(INotification obj)
	{
		if(Chrome.leftLayout.transQuest.gameObject.activeSelf)
		{
			bool updateToNext = false;
			if(obj == null)
			{
				updateToNext = true;
			}
			Chrome.leftLayout.setQuest(updateToNext);
		}
	}

	/// <summary>
	/// Reached from two notification names and called directly with null from VipWorkerUpdate; the
	/// argument is never read.
	/// </summary>
	private void updateAllianceTaskList(INotification obj)
	{
		if(Chrome.leftLayout.transQuest.gameObject.activeSelf)
		{
			Chrome.leftLayout.setAllianceQuest();
		}
	}

	private void ClickChatHandler()
	{
		GKFrameManager.Instance.Show("chat_navigation_dialog", "chat_navigation");
	}

	/// <summary>
	/// Unlike most dialogs in this class, the item navigation names its window module explicitly.
	/// </summary>
	private void ClickItemHandler()
	{
		GKFrameManager.Instance.Show("itemnavigationdialog", "item_navigation", module:"popbigtabwindow");
	}

	private void ClickEmailHandler()
	{
		GKFrameManager.Instance.Show("messagedialog",  "messagelist");
	}

	private void ClickAllianceHandler()
	{
		Utils.PressAllianceButton(true);
	}

	private void ClickOfferHandler()
	{
	}
	
	/// <summary>
	/// Handles the button on a march's worker bar; the march sub type selects the action, and sub
	/// types not listed do nothing.
	/// </summary>
	private void OnWorkerBarButtonClickHandler(WorkerBar bar)
	{
		switch ((MarchSubType)bar.worker.sub_type)
		{
		// Marches still on the move are offered the extra-small and small travel-shortening items
		// for this worker in the quick get-and-use window.
		case MarchSubType.ATTACK:
		case MarchSubType.BACK:
		case MarchSubType.REINFORCE:
		case MarchSubType.RESOURCEHELP:
		case MarchSubType.SPY:
		case MarchSubType.RALLY_JOIN:
		case MarchSubType.RALLY_ATTACK_MASTER:
		case MarchSubType.RALLY_ATTACK_DONE:
		case MarchSubType.BUILD_FOG_TOWER:
			GetAndUseItemData data = new GetAndUseItemData(new int[2] {
				(int)ItemTypeConstants.TRAVEL_SHORTEN_XSMALL,
				(int)ItemTypeConstants.TRAVEL_SHORTEN_SMALL
			}, bar.worker, string.Empty, null, null, null, true, null);
			QuickWindow.instance.Show("getanduse_item_content", data);
			break;
		// Stationed marches are recalled only after the confirm alert. The bar's button stays
		// disabled from the confirm until OnMarchCallBack runs its callback.
		case MarchSubType.GATHER:
		case MarchSubType.RESIDE:
		case MarchSubType.REINFORCE_RESIDE:
			GKAlert.Show(I18n.T("alert.notice.callback"), string.Empty, ALERT_LEVEL.NOTICE, ButtonFlag.RIGHT, I18n.T("common.confirm"), delegate
			{
				Utils.disabledButton(bar.btn);
				NetProxy.Instance.OnMarchCallBack(bar.worker, 0, 0, 0, delegate
				{
					Utils.enabledButton(bar.btn);
				});
			}, null, I18n.T("common.cancel"), NGUIText.Alignment.Center);
			break;
		// These two sub types open the alliance war navigation with 1 as its data.
		case MarchSubType.RALLY_STARTUP:
		case MarchSubType.RALLY_RESIDE:
			GKFrameManager.Instance.Show("alliance_war_navigation_dialog", "alliance_war_navigation_content", 1);
			break;
		// The item window gets a new Worker whose only set field is the id, copied from
		// rally_job_id, so the speed-up targets that job rather than this bar's worker. The braces
		// give the case its own scope; data is the variable declared in the first case, which
		// stays in scope across the whole switch.
		case MarchSubType.RALLY_ATTACK_SLAVE:
		{
			Worker fakeWorker = new Worker();
			fakeWorker.id = bar.worker.marchWorker.rally_job_id;
			data = new GetAndUseItemData(new int[2] {
				(int)ItemTypeConstants.TRAVEL_SHORTEN_XSMALL,
				(int)ItemTypeConstants.TRAVEL_SHORTEN_SMALL
			}, fakeWorker, string.Empty, null, null, null, true, null);
			QuickWindow.instance.Show("getanduse_item_content", data);
			break;
		}
		}
	}
	
	/// <summary>
	/// Focuses the map on a march. If MapProxy has a march line for the worker, that line is
	/// selected through ClickMarchLineNotication; otherwise the map searches the march's end
	/// coordinates in the current kingdom. Workers without march data are ignored.
	/// </summary>
	private void OnWorkerBarClickHandler(Worker worker)
	{
		if (worker != null && worker.marchWorker != null)
		{
			int x = worker.marchWorker.end_x;
			int y = worker.marchWorker.end_y;
			if (MapProxy.Instance.HasMarchLine(worker))
			{
				SendNotification(new ClickMarchLineNotication(worker));
			}
			else
			{
				SendNotification(new SearchMapNotification(x, y, GKGameVO.kid, true, false));
			}
		}
	}

	/// <summary>
	/// City and map change scenes through SceneProxy with true. The world button toggles the world
	/// list, choosing exit or enter from whether the list is currently active in the hierarchy;
	/// those strings match this mediator's interests for HideWorldList and ShowWorldList.
	/// </summary>
	private void SwitchSceneHandler(SceneState state)
	{
		switch (state)
		{
		case SceneState.CITY:
		case SceneState.MAP:
			SceneProxy.Instance.ChangeScene(state, true);
			break;
		case SceneState.WORLD:
			if (MainGame.Instance.worldList.gameObject.activeInHierarchy)
			{
				SendNotification(new WorldNotication("exitworldnotification"));
			}
			else
			{
				SendNotification(new WorldNotication("enterworldNotification"));
			}
			break;
		}
	}

	/// <summary>
	/// ShowMiniMap hides the bookmark and world title and shows the tower and resource buttons;
	/// HideMiniMap puts the bookmark back and hides both buttons.
	/// </summary>
	private void ShowMiniMap(INotification obj)
	{
		Chrome.bottom.SetBookMark(false);
		Chrome.lblWorldListTitle.gameObject.SetActive(false);
		Chrome.btnTower.gameObject.SetActive(true);
		Chrome.btnRes.gameObject.SetActive(true);
	}
	private void HideMiniMap(INotification obj)
	{
		Chrome.bottom.SetBookMark(true);
		Chrome.lblWorldListTitle.gameObject.SetActive(false);
		Chrome.btnTower.gameObject.SetActive(false);
		Chrome.btnRes.gameObject.SetActive(false);
	}

	/// <summary>
	/// Entering the world list shows its title and hides the mini map, throne war and dragon
	/// buttons, worker bar and fog arrow; HideWorldList reverses each of these.
	/// </summary>
	private void ShowWorldList(INotification obj)
	{
		Chrome.bottom.SetBookMark(false);
		Chrome.floating.miniMapView.gameObject.SetActive(false);
		Chrome.lblWorldListTitle.gameObject.SetActive(true);
		Chrome.btnTower.gameObject.SetActive(false);
		Chrome.btnRes.gameObject.SetActive(false);
		Chrome.rightLayout.SetThroneWarButtonVisible(false);
		Chrome.rightLayout.SetDragonTravalButtonVisible(false);
		Chrome.SetWorkerBar(false);
		Chrome.HideFogArrow();
	}

	private void HideWorldList(INotification obj)
	{
		Chrome.bottom.SetBookMark(true);
		Chrome.floating.miniMapView.gameObject.SetActive(true);
		Chrome.lblWorldListTitle.gameObject.SetActive(false);
		Chrome.btnTower.gameObject.SetActive(false);
		Chrome.btnRes.gameObject.SetActive(false);
		// Throne and dragon button visibility is recomputed from current proxy state rather than
		// restored to what it was before the world list opened.
		UpdateThroneStateChange(null);
		UpdateDragonTraval(null);
		Chrome.SetWorkerBar(true);
		Chrome.ShowFogArrow();
	}

	/// <summary>
	/// Centres the map on the player's own city coordinates in the current kingdom.
	/// </summary>
	private void OnArrowClickHandler()
	{
		SearchMapNotification notification = new SearchMapNotification(CityProxy.Instance.City.xCoord, CityProxy.Instance.City.yCoord, GKGameVO.kid);
		SendNotification(notification);
	}

	/// <summary>
	/// The view's current world coordinates are passed to the search dialog as its data, in the
	/// popsmallwindow module.
	/// </summary>
	private void OnSearchMapHandler()
	{
		GKFrameManager.Instance.Show("searchmapdialog", "search_map",new Vector2(Chrome.WorldX,Chrome.WorldY), "popsmallwindow");
	}

	// 显示军队详情页面
	private void ShowTroopInfoHandler()
	{
		GKFrameManager.Instance.Show("city_troopinfoview_dialog", "city_troop_info_view", null, "popwindow");
	}

	// 显示领土详情页面
	private void ShowCityRssHandler()
	{
		GKFrameManager.Instance.Show("cityrssnavigationdialog", "cityrss_navigation", null, "popwindow");
	}

	//显示术士小屋
	private void ShowHospitalHandler()
	{
		GKFrameManager.Instance.Show("hospitallistview_dialog", "hospitallistview_content");
	}

	/// <summary>
	/// With no worker, the helper goes to building. With a worker whose Lefttime is within the free
	/// time from ItemProxy, the job finishes for free; otherwise the view goes to the building's
	/// slot. With a free time of 300, a Lefttime of 120 runs PressFreeJob, while 400 sends
	/// GotoSlotNotication.
	/// </summary>
	private void OnFreeBuilderWorkerHandler(Worker worker)
	{
		if (worker == null)
		{
			HelperProxy.Instance.Goto((int)HelperConstants.BUILDING);
		}
		else
		{
			if (worker.Lefttime <= ItemProxy.Instance.getBuildingFreeTime())
			{
				CityProxy.Instance.PressFreeJob(worker);
			}
			else
			{
				SendNotification(new GotoSlotNotication(worker.buildingWorker.slot));
			}
		}
	}

	/// <summary>
	/// Adds two cases to the free builder's logic: a null worker opens the second building job
	/// offer, and an idle worker sends the helper to building. A busy worker follows the same
	/// free-or-goto rule as OnFreeBuilderWorkerHandler.
	/// </summary>
	private void OnPayBuilderWorkerHandler(Worker worker)
	{
		if (worker == null)
		{
			Utils.ShowSecondBuildingJob();
		}
		else if (worker.isBusy)
		{
			if (worker.Lefttime <= ItemProxy.Instance.getBuildingFreeTime())
			{
				CityProxy.Instance.PressFreeJob(worker);
			}
			else
			{
				SendNotification(new GotoSlotNotication(worker.buildingWorker.slot));
			}
		}
		else
		{
			HelperProxy.Instance.Goto((int)HelperConstants.BUILDING);
		}
	}

	/// <summary>
	/// Expects a WorkerNotication; the as cast gives null for any other type, and the next line
	/// then throws.
	/// </summary>
	private void OnActivePayBuilder(INotification noti)
	{
		WorkerNotication curr = noti as WorkerNotication;
		Chrome.rightLayout.payBuildingWorker.ActivePayWorker(curr.worker);
	}

	private void UpdateCaveMonsterInfo(INotification obj)
	{
		Chrome.sceneSwitch.CheckSmallGame();
	}

	//显示设置界面
	private void ShowSettingsHandler()
	{
		GKFrameManager.Instance.Show("settings_dialog", "settings_content");
	}


	/// <summary>
	/// Builds a fresh map from notification name to handler on every call. Several names share a
	/// handler: the three message events update the unread badge, nine rally names go to
	/// updateRallyStatus, and two alliance names call updateAllianceTaskList. Dictionary.Add throws
	/// on a repeated key, so each name may appear only once.
	/// </summary>
	public override IDictionary<string, Action<INotification>> ListNotificationInterests()
	{
		Dictionary<string, Action<INotification>> dic = new Dictionary<string, Action<INotification>>();
		dic.Add("showCityNotification", ShowCity);
		dic.Add("showMapNotification", ShowMap);
		dic.Add("resource_change", ChangeResource);
		dic.Add("worker_doing", DoingWork);
		dic.Add("finishworker", FinishWork);
		dic.Add("cancelWorker", CancelWork);
		dic.Add("show_watch_tower_glow", ShowWatchGlow);
		dic.Add("hide_watch_tower_glow", HideWatchGlow);
		dic.Add("update_city_state", UpdateCityState);
		dic.Add("res_quick_get", ShowResQuickGet);
		dic.Add("SwitchSceneNotication", SwitchScene);
		dic.Add("player_status_change", UpdatePlayerStatus);
		dic.Add("init_player_status", SetPlayerStatus);
		dic.Add("player_item_change", ChangePlayerItem);
		dic.Add("player_item_new_point_change", ChangePlayerItemPoint);
		dic.Add("message_dowload", UpdateMessageTipIco);
		dic.Add("message_read", UpdateMessageTipIco);
		dic.Add("message_delete", UpdateMessageTipIco);
		dic.Add(PlayerLevelupNotication.PLAYER_LEVELUP, PlayerLevelup);
		dic.Add(PlayerLevelupNotication.CHECK_NEXT_LEVELUP, CheckNextLevelup);
		dic.Add("update_window_depth_Notification", UpdateWindowDepth);
		dic.Add("updateTaskListNotification",updateTaskList);
		dic.Add("updateAllianceTaskListNotification",updateAllianceTaskList);
		dic.Add ("update_alliance_info",updateAllianceTaskList);
		dic.Add("enterworldNotification", ShowWorldList);
		dic.Add("exitworldnotification", HideWorldList);
		dic.Add ("enter_mini_map", ShowMiniMap);
		dic.Add ("exit_mini_map", HideMiniMap);
		dic.Add("rally_attackNotification", updateRallyStatus);
		dic.Add("rally_defendNotification", updateRallyStatus);
		dic.Add("rally_attack_startNotification", updateRallyStatus);
		dic.Add("rally_defend_startNotification", updateRallyStatus);
		dic.Add("rally_attack_cancelNotification", updateRallyStatus);
		dic.Add("rally_defend_cancelNotification", updateRallyStatus);
		dic.Add("fight_ice_failedNotification", updateRallyStatus);
		dic.Add("update_rally_march", updateRallyStatus);
		dic.Add("update_rally_notification", updateRallyStatus);
		dic.Add("alliance_change_notifaction", UpdateAllianceChange);
		dic.Add("update_notice_tip", UpdateAllianceIco);
		dic.Add("update_watch_tower", updateWatchTowerNotification);
		dic.Add("SHOW_HIDE_BOTTOM_CHAT", OnShowBottomChat);
		dic.Add("vip_worker_update", VipWorkerUpdate);
		dic.Add("PLAY_SMALL_FTE_VIP_ANIMATION", PlayVipAnimation);
		dic.Add("UpdateBuildingNotication", UpdateBuilding);
		dic.Add ("PURCHASE_COMPLETE",UpdateIapList);
		dic.Add ("purchaseRandomUpdated",UpdateIapRandomList);
		dic.Add ("gold_not_enough",GoldNotEnough);
		dic.Add ("finishFTE",FinishFTE);
		dic.Add ("show_research_finish_toaster",showResearchFinishedToaster);
		dic.Add ("show_hospital_finish_toaster",showHospitalFinishedToaster);
		dic.Add ("throne_tower_change",ThroneTowerChange);
		dic.Add ("update_view_point", UpdateViewPoint);
		dic.Add ("update_city_defense", UpdateCityDefense);
		dic.Add ("buff_item_change", BuffChanged);
		dic.Add ("worker_pay",OnActivePayBuilder);
		dic.Add ("update_cave_monster_info",UpdateCaveMonsterInfo);
		dic.Add ("throne_state_change", UpdateThroneStateChange);
		dic.Add ("collect_xp_effect", UpdateCollectXPEffect);
		dic.Add ("collect_power_effect", UpdateCollectPowerEffect);
		dic.Add ("update_city_peddler_flag", UpdateCityPeddlerFlag);
		dic.Add ("update_dragon_status", UpdateDragonTraval);
		dic.Add( "CloseWindowNotication", OnCloseWindow );
		return dic;
	}
	
	/// <summary>
	/// Refreshes the mini map only while it is shown; ThroneTowerChange does exactly the same.
	/// </summary>
	void UpdateViewPoint (INotification noti) {
		if (Chrome.floating.miniMapView.gameObject.activeInHierarchy) {
			Chrome.floating.miniMapView.setData ();
		}
	}

	/// <summary>
	/// The throne war button shows unless the current kingdom's throne is at peace or not open. The
	/// result of GetThroneInfoByKid is used without a null check, so it must return an object.
	/// </summary>
	void UpdateThroneStateChange (INotification noti) {
		ThroneVO threne = ThroneBattleProxy.Instance.GetThroneInfoByKid(GKGameVO.kid);
		if (threne.IsPeace || threne.IsNotOpen) {
			Chrome.rightLayout.SetThroneWarButtonVisible (false);
		} else {
			Chrome.rightLayout.SetThroneWarButtonVisible (true);
		}
	}

	/// <summary>
	/// The dragon button shows only while a dragon exists and is travelling.
	/// </summary>
	void UpdateDragonTraval (INotification noti) {
		DragonVO dragon = DragonProxy.Instance.Dragon;
		if (dragon != null && dragon.IsTravaling) {
			Chrome.rightLayout.SetDragonTravalButtonVisible (true);;
		} else {
			Chrome.rightLayout.SetDragonTravalButtonVisible (false);
		}
	}

	/// <summary>
	/// When the dragon upgrade dialog closes, queued levelups are taken from the front. Non-player
	/// entries are dropped; the first player entry is replayed through playerLevelup and ends the
	/// loop, leaving any later entries queued. Other dialog ids are ignored.
	/// </summary>
	void OnCloseWindow( INotification noti )
	{
		CloseWindowNotication closeWindow = (CloseWindowNotication)noti;
		if( closeWindow.ID == "dragon_upgrade_success_dialog" )
		{
			while( PlayerProxy.Instance.levelups.Count > 0 )
			{
				LevelupData levelup = PlayerProxy.Instance.levelups[0];
				PlayerProxy.Instance.levelups.RemoveAt( 0 );
				if( levelup.type == LevelupData.LevelupType.PLAYER )
				{
					PlayerProxy.Instance.playerLevelup( (int)levelup.obj );
					break;
				}
			}
		}
	}

	/// <summary>
	/// Each tween is reset to its start before playing, so repeated collections replay the whole
	/// flash; UpdateCollectPowerEffect does the same for the resource bar.
	/// </summary>
	void UpdateCollectXPEffect (INotification noti) {
		foreach (TweenColor tc in Chrome.avatar.collectXPEffects) {
			tc.ResetToBeginning ();
			tc.Play ();
		}
	}
	void UpdateCollectPowerEffect (INotification noti) {
		foreach (TweenColor tc in Chrome.resource.collectPowerEffects) {
			tc.ResetToBeginning ();
			tc.Play ();
		}
	}

	void UpdateCityPeddlerFlag( INotification obj )
	{
		CityProxy.Instance.CheckPeddlerFlag();
	}

	void ThroneTowerChange( INotification noti ) {
		if (Chrome.floating.miniMapView.gameObject.activeInHierarchy) {
			Chrome.floating.miniMapView.setData ();
		}
	}

	/// <summary>
	/// Runs on finishFTE. It reveals the IAP, random IAP and quest buttons, shows the chest only in
	/// the city, moves the quest label on through updateTaskList(null) and starts both IAP list
	/// refreshes. It then fetches throne info and sends throne_state_change, which
	/// UpdateThroneStateChange handles here, and sets up push notifications.
	/// </summary>
	void FinishFTE(INotification obj)
	{
		this.Chrome.rightLayout.SetChestButtonVisible(MainGame.state == SceneState.CITY);
		this.Chrome.rightLayout.SetIapButtonVisible(true);
		this.Chrome.left.SetQuestVisible (true);
		this.Chrome.rightLayout.SetIapRandomButtonVisible(true);
		Chrome.sceneSwitch.CheckSmallGame();
		updateTaskList (null);
		//刷新一波pyment列表
		this.Chrome.rightLayout.timeRefreshIapList();
		this.Chrome.rightLayout.timeRefreshIapRandomList();
		ThroneBattleProxy.Instance.GetThroneInfo(() => {
			SendNotification(new DefaultNotication("throne_state_change"));
		});
		PushNotificationProxy.Instance.initPushNotification();
	}
	/// <summary>
	/// Both toaster handlers expect a ShowToasterNotification and pass only its id on to the view.
	/// </summary>
	void showResearchFinishedToaster(INotification obj)
	{
		string id = (obj as ShowToasterNotification).id;
		Chrome.showResearchFinishedToaster (id);
	}
	void showHospitalFinishedToaster(INotification obj)
	{
		string id = (obj as ShowToasterNotification).id;
		Chrome.showHospitalFinishedToaster (id);
	}

	/// <summary>
	/// Skipped while no city object is loaded; otherwise the wall smoke shows while the current
	/// defence is below the total capacity from CityProxy.
	/// </summary>
	void UpdateCityDefense( INotification obj ) {
		if (MainGame.Instance.city != null) {
			float totalDef = CityProxy.Instance.getTotalCityDefenseCapacity();
			MainGame.Instance.city.wallsSmokeEffect.SetActive( CityProxy.Instance.City.defence < totalDef);
		}
	}

	/// <summary>
	/// Casts directly to BuffNotication, so a buff_item_change of any other type throws
	/// InvalidCastException before the push notification is added.
	/// </summary>
	void BuffChanged( INotification obj ) {
		Chrome.leftLayout.UpdateBuffButtonEffect();
		Chrome.avatar.showBuffEffect();
        PushNotificationProxy.Instance.AddBonusTimerNotification((BuffNotication)obj);
	}

	/// <summary>
	/// The resource display refreshes on every call, including a null argument; only the castle
	/// handling below needs an UpdateBuildingNotication.
	/// </summary>
	void UpdateBuilding(INotification obj){
		Chrome.resource.UpdateRes();
		if (obj != null) {
			UpdateBuildingNotication noti = (UpdateBuildingNotication)obj;
			// Only the castle triggers the quick-resource panel. With status 1, the helper
			// effect is shown once the castle reaches the helper's opening level.
			if (noti.BuildingVO != null && noti.BuildingVO.type_id == (int)BuildingConstants.CASTLE) {
				Chrome.floating.resQuickGet.show ();
				if (noti.BuildingVO.status == 1) {
					//检测助手
					if(CityProxy.Instance.City.getCastleBuilding().level == HelperProxy.GetOpenLevel()){
						Chrome.sceneSwitch.ShowHideHelperEffect (true);
					}
					Chrome.sceneSwitch.CheckHelper ();
				}
			}
		}
	}

	/// <summary>
	/// Badge text caps at 99: above that it shows Utils.OverString(), and at 0 the badge hides. For
	/// 150 unread the overflow text shows; for 5 it shows 5. Passing true to GetComponentInChildren
	/// finds the label even while the badge is inactive.
	/// </summary>
	void UpdateMessageTipIco(INotification obj){
		int unreadMessage = MessageProxy.Instance.GetAllUnReadMessageCount();
		if (unreadMessage > 99) {
			Chrome.left.tipIco.gameObject.GetComponentInChildren<UILabel> (true).text = Utils.OverString();
		} else {
			Chrome.left.tipIco.gameObject.GetComponentInChildren<UILabel> (true).text = unreadMessage.ToString ();
		}
		Chrome.left.tipIco.gameObject.SetActive (unreadMessage > 0);
	}

	//显示城市界面
	private void ShowCity(INotification obj)
	{
		// Both scene notifications funnel into SwitchChromeView, which owns all scene-dependent
		// widget changes.
		SwitchChromeView(SceneState.CITY);
	}

	//显示地图界面
	private void ShowMap(INotification obj)
	{
		SwitchChromeView(SceneState.MAP);
	}
	
	// 更改主城资源信息
	private void ChangeResource(INotification obj)
	{
		// Besides the top-right counters, refreshes the owned amounts in the quick-get panel and
		// the avatar's skill status.
		UpdateTopRight();
		Chrome.floating.resQuickGet.updateOwn();
		Chrome.avatar.SetSkillStatus();
	}

	/// <summary>
	/// The tip icon follows HaveTips, and the help counter shows the count of HELP tips for the
	/// player's current alliance.
	/// </summary>
	void UpdateAllianceIco(INotification obj)
	{
		Chrome.allianceTipIco.gameObject.SetActive(AllianceTipProxy.Instance.HaveTips);

		int helpCount = AllianceTipProxy.Instance.GetTipCountByType(PlayerProxy.Instance.allianceID, AllianceTipConstants.HELP);
		Chrome.SetAllianceHelpNumber(helpCount);
	}

	/// <summary>
	/// Refreshes the march list, then updates each building worker; GetBuildingWorkers has already
	/// limited these to BUSY status.
	/// </summary>
	private void DoingWork(INotification obj)
	{
		List<Worker> workers = GetDisplayWorkers();
		Chrome.UpdateMarch(workers);
		List<Worker> builders = GetBuildingWorkers();
		if (builders != null)
		{
			for (int i = 0; i < builders.Count; i++)
			{
				Chrome.UpdateBuildingWorker(builders[i]);
			}
		}
	}

	/// <summary>
	/// A finished march refreshes the march list and then removes that march by uid, while a
	/// finished building job is removed from the free jobs. Other worker types do nothing. Expects
	/// a WorkerNotication.
	/// </summary>
	private void FinishWork(INotification obj)
	{
		WorkerNotication curr = obj as WorkerNotication;
		Worker worker = curr.worker;
		if (worker.type == WorkerType.MARCH)
		{
			List<Worker> workers = GetDisplayWorkers();
			Chrome.UpdateMarch(workers);
			Chrome.RemoveMarch(worker.uid);
		}
		if (worker.type == WorkerType.BUILDING)
		{
			CityProxy.Instance.RemoveFreeJob(worker);
		}
	}

	private void CancelWork(INotification obj)
	{
		
	}

	/// <summary>
	/// The glow style comes from the city state carried in the notification.
	/// </summary>
	private void ShowWatchGlow(INotification obj)
	{
		CityStateNotification curr = obj as CityStateNotification;
		Chrome.floating.watchTower.Play(curr.cityState);
	}

	private void HideWatchGlow(INotification obj)
	{
		Chrome.floating.watchTower.Stop();
	}

	// The watch tower glows while the city is in a state, and stops in none.
	private void UpdateCityState(INotification obj)
	{
		CityStateNotification curr = obj as CityStateNotification;
		// Re-sends the event under the show or hide name so that ShowWatchGlow or HideWatchGlow
		// handles it, with the state kept for Play.
		SendNotification(new CityStateNotification(curr.cityState == CityStatesConstants.NONE ? "hide_watch_tower_glow" : "show_watch_tower_glow", curr.cityState));
	}

	private void ShowResQuickGet(INotification obj)
	{
		ResQuickGetNotication curr = obj as ResQuickGetNotication;
		ItemTypeConstants type = curr.itemType;
		Chrome.floating.resQuickGet.show(type);
	}

	/// <summary>
	/// Sends switchView first, then either cityCommand or mapCommand. The map command carries -1,
	/// -1 and the fromUI flag of the incoming notification; other states send only switchView.
	/// </summary>
	private void SwitchScene(INotification obj)
	{
		SceneState state = (obj as SwitchSceneNotication).currentState;
		SendNotification(new DefaultNotication("switchView"));
		if (state == SceneState.CITY)
		{
			SendNotification(new DefaultNotication("cityCommand"));
		}
		else if (state == SceneState.MAP)
		{
			SendNotification(new SearchMapNotification("mapCommand", -1, -1, true,(obj as SwitchSceneNotication).fromUI));
		}
	}

	//设置玩家信息
	private void SetPlayerStatus(INotification obj = null)
	{
		// The notification parameter is optional so UpdateTopLeft can call this with no argument;
		// it is never read.
		avatar.SetAvatar(Player.Avatar);
		avatar.SetExp(Player.CurrentExp, Player.TotalExp);
		avatar.SetLevel(Player.Level);
		avatar.SetStamina(Player.CurrentStamina, Player.TotalStamina);
		avatar.SetAction(Player.CurrentAction, Player.TotalAction);
		avatar.SetVIP(Player.GetVip());

		Chrome.resource.SetPower(Player.GetPower(), Player.diffPower);
		// A positive power change also runs the Google achievement check.
		if (Player.diffPower > 0)
		{
			GKGoogle.CheckGoogleAchievements();
		}
	}

	// 更新玩家等级经验信息
	private void UpdatePlayerStatus(INotification obj = null)
	{
		// Refreshes every avatar field through SetPlayerStatus, then plays the flying exp and
		// power gains for the latest diffs.
		SetPlayerStatus(obj);
		Chrome.expPowerFly.expPowerFly(Player.diffExp, Player.diffPower);
		Chrome.avatar.SetSkillStatus();
	}

	// 切换场景
	private void SwitchChromeView(SceneState state)
	{
		// State is written before any widget changes, so calls below that read MainGame.state, and
		// handlers run afterwards, see the new scene.
		MainGame.state = state;
		if (MainGame.state == SceneState.CITY)
		{
			SetChromeButton(true);
			Chrome.bottom.arrowGroup.SetActive(false);
			Chrome.bottom.SetBookMark(false);
			Chrome.btnSettings.gameObject.SetActive(true);
			Chrome.btnTask.gameObject.SetActive(true);
			this.Chrome.rightLayout.SetChestButtonVisible(true);
			this.Chrome.rightLayout.SetIapRandomButtonVisible (true);
			this.Chrome.rightLayout.SetEventButtonVisible (true);
            this.Chrome.rightLayout.SetTopUpButtonVisible(true);
			this.Chrome.rightLayout.SetDragonTravalButtonVisible (false);
			this.Chrome.rightLayout.SetDailyIapButtonVisible (true);
			UpdateThroneStateChange (null);
			
			Chrome.sceneSwitch.btnGpsList.gameObject.SetActive(false);
			Chrome.sceneSwitch.btnWorldList.gameObject.SetActive(false);
			Chrome.sceneSwitch.btnCity.gameObject.SetActive(true);
			Chrome.sceneSwitch.btnMap.gameObject.SetActive(false);
			Chrome.sceneSwitch.CheckHelper();
			Chrome.sceneSwitch.CheckSmallGame();
			Chrome.sceneSwitch.ShowHelper();
			Chrome.SetWorkerBar(false);
			// The left panel is hidden in the city; its quest entry is set visible only once
			// FTEComplete is true.
			Chrome.left.gameObject.SetActive(false);
			if (PlayerProxy.Instance.FTEComplete) {
				Chrome.left.SetQuestVisible (true);
			}
			Chrome.rightLayout.freeBuildingWorker.gameObject.SetActive(true);
			Chrome.rightLayout.payBuildingWorker.gameObject.SetActive(true);
			Chrome.topMask.gameObject.SetActive(false);
			//任务图标
			Chrome.leftLayout.setQuest(false);
			Chrome.floating.miniMapView.gameObject.SetActive (false);
			MessageProxy.Instance.NotifyRallyInfo ();

			Chrome.sceneSwitch.tip.gameObject.SetActive(false);

			Chrome.HideFogArrowList ();
			Chrome.HideFogArrow();

			// Passing null reuses the notification handler to refresh the item dot.
			ChangePlayerItemPoint(null);

            // Stops the map camera from following a march line when returning to the city.
            MainGame.Instance.map.hexLayer.StopFollowMarchLine();
		}
		else if (MainGame.state == SceneState.MAP)
		{
			SetChromeButton(false);
			Chrome.bottom.arrowGroup.SetActive(false);
			Chrome.bottom.SetBookMark(true);
			Chrome.btnTask.gameObject.SetActive(false);
			Chrome.btnSettings.gameObject.SetActive(false);
			this.Chrome.rightLayout.SetChestButtonVisible(false);
			this.Chrome.rightLayout.SetIapRandomButtonVisible (false);
			this.Chrome.rightLayout.SetTopUpButtonVisible (true);
			this.Chrome.rightLayout.SetDailyIapButtonVisible (false);
			this.Chrome.rightLayout.SetEventButtonVisible (false);
			// On the map the dragon button follows the dragon's travel state, while the throne war
			// and KVK buttons are hidden.
			UpdateDragonTraval (null);
			this.Chrome.rightLayout.SetThroneWarButtonVisible (false);
			this.Chrome.rightLayout.SetKVKBbuttonVisible (false);
			Chrome.sceneSwitch.btnGpsList.gameObject.SetActive(true);
			Chrome.sceneSwitch.btnWorldList.gameObject.SetActive(true);
			Chrome.sceneSwitch.btnCity.gameObject.SetActive(false);
			Chrome.sceneSwitch.btnMap.gameObject.SetActive(true);
			Chrome.sceneSwitch.btnHelper.gameObject.SetActive(false);
			Chrome.sceneSwitch.btnSmallGame.gameObject.SetActive(false);
			Chrome.sceneSwitch.HideHelper();
			Chrome.SetWorkerBar(true);
			Chrome.left.gameObject.SetActive(true);
			Chrome.left.SetQuestVisible (false);
			Chrome.rightLayout.freeBuildingWorker.gameObject.SetActive(false);
			Chrome.rightLayout.payBuildingWorker.gameObject.SetActive(false);
			Chrome.topMask.gameObject.SetActive(true);
			Chrome.floating.miniMapView.gameObject.SetActive (true);
			Chrome.sceneSwitch.CheckTipState();
			Chrome.ShowFogArrow();
		}

		// Both branches end by replaying a levelup at the current level and sending switchView; a
		// state other than CITY or MAP runs only these two steps.
		PlayerProxy.Instance.playerLevelup(PlayerProxy.Instance.Level);
		SendNotification(new DefaultNotication("switchView"));
	}

	// 更改玩家资源
	private void UpdateTopRight()
	{
		// Each setter gets the current amount and the change since the last update, and gold goes
		// to its own widget.
		Chrome.resource.SetFood(Player.GetFood(), Player.diffFood);
		Chrome.resource.SetStone(Player.GetStone(), Player.diffStone);
		Chrome.resource.SetOre(Player.GetOre(), Player.diffOre);
		Chrome.resource.SetWood(Player.GetWood(), Player.diffWood);
		Chrome.resource.SetSliver(Player.GetSilver(), Player.diffSilver);
		gold.SetGold(Player.GetGold(), Player.diffGold);
		Chrome.resource.UpdateRes();
	}

	/// <summary>
	/// First HUD fill on registration: avatar and resources, city-style button layout, hidden
	/// quick-get and levelup panels, watch tower glow preference set to true, city state
	/// recomputed, help count set to 0 and the unread badge computed.
	/// </summary>
	private void InitChrome()
	{
		UpdateTopLeft();
		UpdateTopRight();
		Chrome.btnSettings.gameObject.SetActive(true);
		Chrome.btnTask.gameObject.SetActive(true);
		this.Chrome.rightLayout.SetChestButtonVisible(true);
		this.Chrome.rightLayout.SetIapButtonVisible(true);
		this.Chrome.rightLayout.SetTopUpButtonVisible (true);
		this.Chrome.rightLayout.SetDailyIapButtonVisible (true);
		this.Chrome.rightLayout.SetIapRandomButtonVisible(true);
		this.Chrome.rightLayout.SetEventButtonVisible (true);
		this.Chrome.rightLayout.SetDragonTravalButtonVisible (false);
		Chrome.bottom.arrowGroup.SetActive(false);
		Chrome.bottom.SetBookMark(false);
		Chrome.sceneSwitch.btnGpsList.gameObject.SetActive(false);
		Chrome.sceneSwitch.btnWorldList.gameObject.SetActive(false);
		Chrome.floating.resQuickGet.gameObject.SetActive(false);
		Chrome.floating.playerLevelup.gameObject.SetActive(false);
		GKPrefs.SetIsWatchTowerGlow(true);
		CityProxy.Instance.UpdateCityState();
		Chrome.SetAllianceHelpNumber(0);
		UpdateMessageTipIco(null);
	}

	// 更改玩家状态
	private void UpdateTopLeft()
	{
		// 设置头像
		SetPlayerStatus();
	}

	/// <summary>
	/// All march workers feed the worker bar, without any status filter.
	/// </summary>
	private List<Worker> GetDisplayWorkers()
	{
		return CityProxy.Instance.GetWorkers(WorkerType.MARCH);
	}

	/// <summary>
	/// Only busy builders are returned; FindAll gives an empty list, not null, when none are busy.
	/// </summary>
	private List<Worker> GetBuildingWorkers()
	{
		List<Worker> buildingWorker = CityProxy.Instance.GetWorkers(WorkerType.BUILDING);
        return buildingWorker.FindAll(w => w.status == WorkerStatus.BUSY);
    }
	
	private void SetChromeButton(bool show)
	{
		Chrome.left.gameObject.SetActive(true);
		Chrome.right.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// The changed item goes to the quick-get panel only while it is open, and the item dot is
	/// refreshed either way. The cast to ItemNotication happens only inside the open-panel branch.
	/// </summary>
	public void ChangePlayerItem(INotification obj)
	{
		if (Chrome.floating.resQuickGet.gameObject.activeSelf)
		{
			ItemNotication noti = (ItemNotication)obj;
			Chrome.floating.resQuickGet.setChangedItem(noti.item);			
		}
		//更新道具
		Chrome.leftLayout.updateItemPoint();
	}

	/// <summary>
	/// Item dot refresh on its own; SwitchChromeView also calls it with null.
	/// </summary>
	public void ChangePlayerItemPoint(INotification obj)
	{
		//更新道具
		Chrome.leftLayout.updateItemPoint();
	}
	/// <summary>
	/// The popup waits one second in a coroutine hosted by the Chrome MonoBehaviour, so it does not
	/// appear if the Chrome object is deactivated or destroyed first.
	/// </summary>
	public void PlayerLevelup(INotification obj)
	{
		PlayerLevelupNotication noti = (PlayerLevelupNotication)obj;
		int to = noti.to;
		Chrome.StartCoroutine(DelayPlayerLevelup (to));
	}

	public void CheckNextLevelup(INotification obj)
	{
		PlayerLevelupNotication noti = (PlayerLevelupNotication)obj;
		int to = noti.to;
		Chrome.StartCoroutine(DelayCheckNextLevelup (to));
	}

	/// <summary>
	/// Both delayed steps wait one second; the popup receives the target level, and
	/// DelayCheckNextLevelup passes it to playerLevelup.
	/// </summary>
	IEnumerator DelayPlayerLevelup (int to)
	{
		yield return new WaitForSeconds (1);
		Chrome.floating.playerLevelup.show( to );
	}

	IEnumerator DelayCheckNextLevelup (int to)
	{
		yield return new WaitForSeconds (1);
		PlayerProxy.Instance.playerLevelup( to );
	}

	private void UpdateWindowDepth(INotification obj)
	{
		Chrome.updateWindowDepth();
	}
	
	/// <summary>
	/// The view asks for a depth update by notification, and UpdateWindowDepth, registered for that
	/// name, calls back into Chrome.updateWindowDepth.
	/// </summary>
	private void UpdateWindowDepthHandler()
	{		
		SendNotification(new DefaultNotication("update_window_depth_Notification"));
	}
	//商城
	private void ClickIapHandler()
	{		
		Utils.ShowPaymentView(IAPViewTypeConstants.GIFT);
	}
	//王座战
	private void ClickThroneWarHandler()
	{		
		// Jumps the map to MapVO.MIDDLE, passing -1 and true through to GoToMap.
		MapProxy.Instance.GoToMap(MapVO.MIDDLE.x, MapVO.MIDDLE.y, -1, true);
	}
	//宝箱
	private void ClickChestHandler()
	{		
		GKFrameManager.Instance.Show("activity_login_dialog", "activity_login_content");	
	}

	//广告推荐
	private void ClickIapRandomHandler()
	{		
		GKFrameManager.Instance.Show("iapRandomDialog","iaprandomview");	
	}

	/// <summary>
	/// Does nothing until EvaGiftProxy holds a gift.
	/// </summary>
	private void ClickEvaGiftHandler()
	{
		if(EvaGiftProxy.Instance.giftVO == null){
			return;
		}

		GKFrameManager.Instance.Show("evagift_dialog", "evagift_content",
		                             module: "transformwindow");
	}


	private void ClickActivityEventHandler()
	{	
		GKFrameManager.Instance.Show("activity_dialog", "activity_content");
	}

	private void ClickDragonTraval()
	{
		DragonProxy.Instance.OpenDragonDialog ();
	}

	/// <summary>
	/// Reloads the activity list, then reads topupActivity from ActivityProxy inside the callback.
	/// When it exists, its payment data is fetched, the activity is attached as info and the dialog
	/// opens; otherwise nothing opens.
	/// </summary>
	private void ClickTopUpHandler(){
		NetProxy.Instance.OnGetActivityList (null, (List<ActivityVO> result) => {
			ActivityVO activity = ActivityProxy.Instance.topupActivity;
			if (activity != null) {
				NetProxy.Instance.OnGetActivityInfoInstant(activity.id, (Activity_PaymentDataVO data) => {
					data.info = activity;
					GKFrameManager.Instance.Show ("activity_topup_dialog", "activity_topup_content", data);
				});
			}
		});
	}
	void ClickDailyIapHandler(){
		GKFrameManager.Instance.Show ("daily_iap_dialog", "daily_iap_view");
	}
	void ClickKVKHandler(){
		NetProxy.Instance.OnGetActivityList (null, (List<ActivityVO> activitylist) => {
			// The KVK entry is the kingdom activity. Nothing opens if the list has no
			// such entry.
			ActivityVO activity = activitylist.Find(f=>f.event_type == (int)ACTIVITY_TYPE.KINGDOM);
			if (activity != null) {
				// As with top-up, info is set on the fetched data before the dialog is shown.
				NetProxy.Instance.OnGetActivityInfoInstant(activity.id, (Activity_PaymentDataVO data) => {
					data.info = activity;
					GKFrameManager.Instance.Show ("activity_kvk_dialog", "activity_payment_content", data);
				});
			}
		});
	}
	/// <summary>
	/// Called when the levelup popup finishes; sends CHECK_NEXT_LEVELUP with the current level,
	/// which CheckNextLevelup delays by one second before calling playerLevelup.
	/// </summary>
	void levelupViewFinishCheck()
	{
		SendNotification(new PlayerLevelupNotication(PlayerLevelupNotication.CHECK_NEXT_LEVELUP,PlayerProxy.Instance.Level));
	}


	/// <summary>
	/// Forwards the view's request as update_chrome_depth_Notification, a name this mediator does
	/// not list among its interests.
	/// </summary>
	private void UpdateChromeDepth()
	{
		SendNotification(new DefaultNotication("update_chrome_depth_Notification"));
	}
		
	//点击联盟帮助
	private void OnHelpAllianceHandler()
	{
		GKFrameManager.Instance.Show("alliance_help_list", "alliance_help_content");
	}

	void OnShowBottomChat(INotification noti)
	{
		Chrome.bottom.bottemChatView.Display(true);
	}

	/// <summary>
	/// Refreshes VIP state, the alliance quest through updateAllianceTaskList(null) and the worker
	/// bar table.
	/// </summary>
	void VipWorkerUpdate(INotification noti)
	{
		Chrome.avatar.updateVIPActive();
		updateAllianceTaskList(null);
		Chrome.UpdateWorkerBarTable();
	}
	
	void PlayVipAnimation(INotification noti)
	{
		Chrome.avatar.bomb_animation.SetActive(true);
	}

	/// <summary>
	/// The reward view opens only for the five listed IAP types, using a new IapVO marked
	/// isShowComplete. Then the matching list is refreshed: DAILYSKU sends purchase_daily_updated,
	/// RANDOM_SHOW refreshes the random list, and the rest refresh the main IAP list. A null gds or
	/// any other type shows nothing.
	/// </summary>
	void UpdateIapList(INotification noti)
	{
		IAPCompletedNotication obj = (IAPCompletedNotication)noti;
		IapGDS gds = obj.iapGDS;
		if (gds != null) {
			if (gds.iap_type == (int)IAPType.NEWPLAYER || gds.iap_type == (int)IAPType.SKU || 
				gds.iap_type == (int)IAPType.DAILYSKU || gds.iap_type == (int)IAPType.RANDOM_SHOW || 
				gds.iap_type == (int)IAPType.INTELLIGENT_RECOMMEND) {
				IapVO iap = new IapVO(gds.iap_id, 0, 0, gds, -1, (List<IapGDS>)null);
				iap.isShowComplete = true;
				GKFrameManager.Instance.Show("iaprewardview_dialog", 
				                             "iaprewardview_content",
				                             iap,
				                             "bigtransformwindow");
				if (gds.iap_type == (int)IAPType.DAILYSKU)
				{
					SendNotification(new DefaultNotication("purchase_daily_updated"));
				}
				else if (gds.iap_type == (int)IAPType.RANDOM_SHOW)
				{
					Chrome.rightLayout.timeRefreshIapRandomList();
				}
				else
				{
					//刷新一波pyment列表
					this.Chrome.rightLayout.timeRefreshIapList();
				}
			}
		}
	}

	void UpdateIapRandomList(INotification noti)
	{
		//刷新一波pyment列表
		this.Chrome.rightLayout.timeRefreshIapRandomList();
	}

	/// <summary>
	/// When gold runs short, the quick-get panel is closed at once, but only if it is open.
	/// </summary>
	void GoldNotEnough(INotification obj)
	{
		//需要关闭资源面板
		if (Chrome.floating.resQuickGet.gameObject.activeSelf)
		{
			Chrome.floating.resQuickGet.closeImmediately ();		
		}
	}

	/// <summary>
	/// Every name except fight_ice_failedNotification first refreshes the alliance war list:
	/// directly for update_rally_notification, otherwise after reloading the rally list. An if-else
	/// chain then picks a toaster or action, tested in order, so a notification with text set takes
	/// the generic text toaster before update_rally_march or fight_ice_failed are checked. Any
	/// resString is cleared at the end.
	/// </summary>
	void updateRallyStatus(INotification noti)
	{
		RallyStatusNotication n = (RallyStatusNotication)noti;
		if(n.Name != "fight_ice_failedNotification")
		{
			if(n.Name == "update_rally_notification")
			{
				Chrome.leftLayout.UpdateAllianceWar ();
			}
			else
			{
				NetProxy.Instance.OnGetHallofwarRallyList (() => {
					Chrome.leftLayout.UpdateAllianceWar ();
				});
			}
		}
		if(n.Name == "rally_attack_startNotification")
		{
			ToasterProxy.Instance.ShowToaster (I18n.T ("toaster.war.rally.begun"), "common_tanhao", 0);	
		}
		else if(n.Name == "rally_defend_startNotification")
		{
			if(n.text != null)
			{
				// Puts text[1] in parentheses when it is not empty and appends text[2]; with text
				// {"a", "b", "c"} the name is "(b)c". The array needs at least three entries.
				string rallyName = (string.IsNullOrEmpty(n.text[1])?string.Empty:"("+n.text[1]+")")+n.text[2];
				ToasterProxy.Instance.ShowToaster (string.Format (I18n.T ("toaster.war.defence.begun"),rallyName ), "common_tanhao", 0);	
			}
		}
		else if(n.Name == "rally_attack_cancelNotification" ||n.Name == "rally_defend_cancelNotification" )
		{
		}else if(n.text != null)
		{
			// Appends a dash after every string, so {"a", "b"} becomes "a-b-", trailing dash
			// included.
			string result = string.Empty;
			foreach(string s in n.text)
			{
				result += s + "-";
			}
			ToasterProxy.Instance.ShowToaster (result, "common_tanhao", 0);	
		}
		else if(n.Name == "update_rally_march")
		{
			SceneProxy.Instance.ChangeScene (SceneState.MAP, false);
		}
		else if(n.Name == "fight_ice_failedNotification")
		{
			GKAlert.Show( I18n.T("alert.server.fight.failure.ice"), I18n.T("common.confirm"), GKClient.ALERT_LEVEL.NOTICE, ButtonFlag.LEFT, string.Empty, null, null, string.Empty, NGUIText.Alignment.Center);
			NetProxy.Instance.ClearNotify ( n.resString );
		}

		if (n.resString != null) {
			NetProxy.Instance.ClearNotify ( n.resString );
		}
	}

	/// <summary>
	/// Reloads the rally list before updating the war panel, and refreshes alliance research
	/// independently of that request.
	/// </summary>
	void UpdateAllianceChange(INotification noti)
	{
		NetProxy.Instance.OnGetHallofwarRallyList (()=>{
			Chrome.leftLayout.UpdateAllianceWar ();
		});

		AllianceResearchProxy.Instance.refreshAllianceResearch();
	}

	/// <summary>
	/// A toaster appears only for start-phase attacks with attack_type 9, formatted with the
	/// attacker's name; other phases and types do nothing.
	/// </summary>
	void updateWatchTowerNotification(INotification noti)
	{
		WatchTowerNotification n = (WatchTowerNotification)noti;
		if (n.watchtower_notify_attack != null&&n.watchtower_notify_attack.attack_phase=="start") {
			if (n.watchtower_notify_attack.attack_type == 9) {
				string tips = string.Format (I18n.T ("toaster.war.rally.march.join"), n.watchtower_notify_attack.attacker_name);
				ToasterProxy.Instance.ShowToaster (tips, "common_tanhao", 0);
			}			
		}
	}
}
