/*
 * Root component of the main scene that holds the city, map and chrome views and keeps a static
 * Instance. Start waits for Settings.InitDone, removes the start-up object and raises
 * LoadMainSceneComplete. It also reacts to app pause and resume, tap effects and error logs. The
 * many MainSceneLoadedCommand methods each fire one request, notification or view refresh through
 * the proxies. ShowLoginDialog decides between the seven-day dialog, the card dialog and the
 * payment dialog from the state PaymentProxy holds.
 */
using System;
using System.Collections;
using SELSAVIO;
using SELSAVIO.MVC;
using UnityEngine;
using System.Collections.Generic;
using SELSAVIO.APP_VERSION;
using SELSAVIO.Net;
using SELSAVIO.AssetBundles;

[RegisterAttribute(typeof(MainGameMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class MainGame : MonoBehaviour
{
	public static SceneState state = SceneState.city;
	
	public event EventHandler LoadMainSceneComplete;
	public event Action OnRestartGameHandler;
	
	public GKFrame frame;
	
	public Chrome chrome;
	public City city;
	public Map map;
	public WorldList worldList;
	
	public MenuList currentMenuList;
	
	public ParticleSystem hitEffect;
	public EasyTouch touch;
	
	private static MainGame _instance;
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake ()
	{
		// Instance is set here, so it is null until this scene's Awake has run.
		_instance = this;
		
		// All three views start hidden. ShowChrome later turns on chrome and city.
		city.gameObject.SetActive (false);
		map.gameObject.SetActive (false);
		chrome.gameObject.SetActive (false);
		
		GKScreen.Instance.initBlurCameras ();
	}
	
	private void SetTouchCameras ()
	{
	}
	[SerializeField]
	private System.DateTime       m_pauseTime = System.DateTime.MinValue;

	public void OnApplicationPause (bool paused)
	{
		if (paused) {
			m_pauseTime = DateTime.UtcNow;
			GKNet.Instance.AppRestore (false);
		} else {
			// After a pause longer than restart_time minutes the game restarts instead of
			// restoring the network link; a resume with no pause before it restores.
			if (m_pauseTime != DateTime.MinValue && DateTime.UtcNow - m_pauseTime > TimeSpan.FromMinutes (restart_time)) {
				if (OnRestartGameHandler != null) {
					OnRestartGameHandler ();
				}
				// On the restart path the network link is not restored and the log line is
				// skipped, even when no handler is attached.
				return;
			}
			GKNet.Instance.AppRestore (true);
		}
		GKLog.Printf ("OnApplicationPause = " + paused.ToString ());
	}

	/// <summary>
	/// Minutes of pause allowed before a restart. Uses config entry 104012 when GDSManager holds
	/// it, otherwise 10. With the default, a 12-minute pause restarts the game and a 9-minute pause
	/// restores the link.
	/// </summary>
	int restart_time {
		get{
			if (null != GDSManager.Instance && GDSManager.Instance.gameconfigGDS.ContainsKey(104012)) {
				return Convert.ToInt32 (GDSManager.Instance.gameconfigGDS[104012]);
			}
			return 10;
		}
	}
	/// <summary>
	/// Plays the tap effect at the touched point. The size is 2 on the city camera and 80 on the
	/// map camera.
	/// </summary>
	private void On_SimpleTap(Gesture gesture)
	{
		hitEffect.gameObject.SetActive(true);

		if (city.gameObject.activeInHierarchy)
		{
			hitEffect.startSize=2f;
			//click point to world
			hitEffect.transform.position = city.cityCamera.GetComponent<Camera>().ScreenToWorldPoint(gesture.position);
			// Keeps the world x and z but fixes the height at 1.
			hitEffect.transform.position = new Vector3(hitEffect.transform.position.x,1f,hitEffect.transform.position.z);
		}
		else
		{
			hitEffect.startSize=80f;
			//click point to world
			hitEffect.transform.position = map.mapCamera.GetComponent<Camera>().ScreenToWorldPoint(gesture.position);
			hitEffect.transform.position = new Vector3(hitEffect.transform.position.x,1f,hitEffect.transform.position.z);
		}
		hitEffect.Play(true);
	}
	public void OnEnable()
	{
		EasyTouch.On_SimpleTap += On_SimpleTap;
		
		Application.logMessageReceivedThreaded += HandleLogCallback;
	}

    public void OnDisable()
    {
		EasyTouch.On_SimpleTap -= On_SimpleTap;
		Application.logMessageReceivedThreaded -= HandleLogCallback;
	}
	
	public void OnDestroy()
	{
		EasyTouch.On_SimpleTap -= On_SimpleTap;
	}
	
	private void HandleLogCallback(string condition, string stackTrace, LogType type)
	{
		// Only errors and exceptions raise an alert. Dev builds show the stack trace, and other
		// builds show a localized notice.
		switch (type) {
			case LogType.Error:
			case LogType.Exception:
				if (GKVersion.IsDev) {
					GKAlert.Show(stackTrace, "Fatal Error", GKClient.ALERT_LEVEL.ERROR, GKClient.ButtonFlag.LEFT);
					Debug.Log(stackTrace);

				} else {
					GKAlert.Show(SELSAVIO.I18N.I18n.T("alert.client.fatalerror", null),
						string.Empty,
						GKClient.ALERT_LEVEL.NOTICE, GKClient.ButtonFlag.LEFT);
				}
				break;
		}
	}
	
	/// <summary>
	/// Coroutine that polls once per frame until Settings.InitDone. Only then does it tear down the
	/// start-up object, notify listeners and start background loading.
	/// </summary>
	private IEnumerator Start ()
	{
		while (!Settings.InitDone) {
			yield return null;
		}
		Destroy(StartUp.instance.gameObject);
		Settings.Instance.timeWatch = null;
		if (LoadMainSceneComplete != null) {
			LoadMainSceneComplete (this, EventArgs.Empty);
		}
		
		VersionManager.Instance.BackgroundLoad();
	}
	/// <summary>
	/// Shows the window.
	/// </summary>
	public void ShowChrome ()
	{
		chrome.gameObject.SetActive (true);
		city.gameObject.SetActive (true);
		map.gameObject.SetActive (false);
	}
	
	public void ShowCity ()
	{
	}
	
	public void ShowMap ()
	{
	}
	
	private void Update ()
	{
        if(AssetBundleProxy.Instance!=null)
		    AssetBundleProxy.Instance.UpdateBundle();
	}

	public static MainGame Instance {
		get { return _instance; }
	}
    
	public void OpenPaymentDialog ()
	{
        // A non-empty IAP list opens the payment view at once. Otherwise the list is fetched first
        // and the view opens in the callback. Both paths stop the running tutorial task.
        if (PaymentProxy.Instance.iapList != null && PaymentProxy.Instance.iapList.Count>0)
        {
            Utils.ShowPaymentView(IAPViewTypeConstants.ANY);
            var _TutorialProxy = Facade.Instance.RetrieveProxy("Tutorial") as TutorialProxy;
            _TutorialProxy.StopCurrentTask();
            TutorialView.Instance.Clear();
        }
        else{
            NetProxy.Instance.OnIapList(()=>{
                Utils.ShowPaymentView(IAPViewTypeConstants.ANY);
                var _TutorialProxy = Facade.Instance.RetrieveProxy("Tutorial") as TutorialProxy;
                _TutorialProxy.StopCurrentTask();
                TutorialView.Instance.Clear();
            },null);
        }
    }
    private void OpenMonthCardDialog () {

        PaymentProxy.Instance.OpenMonthCard();
    }
    
    void ShowLoginDialog()
    {
        // When the server time has passed all four card end times, the payment dialog opens if the
        // card window was already shown, otherwise the card dialog. With a card still running, a
        // claimable card opens the card dialog, and anything else opens the payment dialog.
        Action clickNext = () => {
			int time = Settings.ServerTime;
			if(time>=PaymentProxy.Instance.weekly_card_end_time &&
			time>=PaymentProxy.Instance.monthly_card_end_time &&
				time>= PaymentProxy.Instance.quarterly_card_end_time && 
				time >= PaymentProxy.Instance.yearly_card_end_time){
				if(PaymentProxy.Instance.isShowedMonthCardWindow()){
					OpenPaymentDialog ();
				}else {
					OpenMonthCardDialog();
				}
			}else if(PaymentProxy.Instance.isTimeCardClaim())
			{
				OpenMonthCardDialog();
			}else{
				OpenPaymentDialog ();            
			}
		};
        
        NetProxy.Instance.OnGetCanClaimSevenDay(delegate (GKView.SevenDaysViewVO arg) {
            // A claimable seven-day reward takes precedence. Only when nothing is claimable does
            // the payment flow run, after the card data is loaded.
            if (arg.canClaim)
            {
                GKFrameManager.Instance.Show ("sevendays_login_dialog", "sevendays_login_content", arg, "popwindow");
                var _TutorialProxy = Facade.Instance.RetrieveProxy("Tutorial") as TutorialProxy;
                _TutorialProxy.StopCurrentTask ();
                TutorialView.Instance.Clear ();
            }
            else {
                Instance.MainSceneLoadedCommandOnIapList ();
                if (PaymentProxy.Instance.isMonthCardInited) {
                    clickNext ();
                }
                else {
                    NetProxy.Instance.OnIapList (delegate {
                        clickNext ();
                    }, null);
                }
            }
        });
        
	}

	#region NetProxy
	public void MainSceneLoadedCommandGetTipList()
	{
		if (PlayerProxy.Instance.allianceID > 0)
		{
			AllianceTipProxy.Instance.GetTipList();
		}
	}
   
	public void MainSceneLoadedCommandInitMessageMaxId()
	{
		NetProxy.Instance.InitMessageMaxId();
	}
    
	public void MainSceneLoadedCommandInitVIPConfig()
	{
		NetProxy.Instance.InitVIPConfig();
	}
    
	public void MainSceneLoadedCommandOnIapList()
	{
		// Refreshes the IAP displays directly once card data is initialised, and otherwise starts
		// their timed refresh.
		if (PaymentProxy.Instance.isMonthCardInited) {
			chrome.rightLayout.OnIapChange ();
			chrome.rightLayout.OnIapRandomChange ();
		}else {
			chrome.rightLayout.timeRefreshIapList ();
			chrome.rightLayout.timeRefreshIapRandomList ();
		}
	}
    
	public void MainSceneLoadedCommandInitViewpoints()
	{
		MapFogProxy.Instance.InitViewpoints();
	}
    
	public void MainSceneLoadedCommandGetServerGift()
	{
		NetProxy.Instance.GetPlayerEvaGift();
	}
    
	public void MainSceneLoadedCommandGetLoginChestList()
	{
		ActivityLoginProxy.Instance.GetLoginChestList(null);
	}
    
	public void MainSceneLoadedCommandGetEvents()
	{
		NetProxy.Instance.GetCrossServerList(false);
		NetProxy.Instance.OnGetActivityList();
	}
    
	public void MainSceneLoadedCommandOnEquipmentList()
	{
		// The equipped list is requested only after the equipment list has returned.
		NetProxy.Instance.OnEquipmentList(() => {
				NetProxy.Instance.OnEquipmentOnList();
		});
	}
    
	public void MainSceneLoadedCommandAllianceResearch()
	{
		AllianceResearchProxy.Instance.refreshAllianceResearch();
	}
    
	public void MainSceneLoadedCommandRESOURCE_CHANGE()
	{
		((INotifier)Facade.Instance).SendNotification(new DefaultNotication("resource_change"));
	}
    
	public void MainSceneLoadedCommandINIT_PLAYER_STATUS()
	{
		((INotifier)Facade.Instance).SendNotification(new DefaultNotication("init_player_status"));
	}
    
	public void MainSceneLoadedCommandUPDATE_CITY_DEFENSE()
	{
		((INotifier)Facade.Instance).SendNotification(new DefaultNotication("update_city_defense"));
	}
    
	public void MainSceneLoadedCommandBUFF_ITEM_CHANGE()
	{
		((INotifier)Facade.Instance).SendNotification(new BuffNotication("buff_item_change", null));
	}
    
	public void MainSceneLoadedCommandUpdateAllianceWar()
	{
		if (PlayerProxy.Instance.allianceID>0) {
			// The alliance war panel is refreshed once the rally list arrives, and only for
			// players in an alliance.
			NetProxy.Instance.OnGetHallofwarRallyList(() => {
				chrome.leftLayout.UpdateAllianceWar();
			});
		}
	}
    
    
    
	public void MainSceneLoadedCommandAccountSignin()
	{
		GKAmazon.SignIn();
		GKGoogle.SignIn();
	}
    
	public void MainSceneLoadedCommandNotificationsSettings()
	{
		PushNotificationProxy.Instance.initNotificationsSettings();
	}
    
	public void MainSceneLoadedCommandUPDATE_TASK_LIST()
	{
		((INotifier)Facade.Instance).SendNotification(new DefaultNotication("updateTaskListNotification"));
		// Requests the timed task lists for alliance, user and VIP.
		NetProxy.Instance.GetTimeTaskList((int)TaskType.ALLIANCE);
		NetProxy.Instance.GetTimeTaskList((int)TaskType.USER);
		NetProxy.Instance.GetTimeTaskList((int)TaskType.VIP);
	}
    
    protected void CheckGoogleAchievements() {
	    // Achievements are checked only after seeding has completed.
	    GKGoogle.SeedGoogleAchievements(()=>{
		    GKGoogle.CheckGoogleAchievements();
		});
    }

    public void MainSceneLoadedCommandCaveMonsterInfo()
	{
		NetProxy.Instance.GetCaveMonsterInfo(0);
	}

	public void MainSceneLoadedCommandUpdateWorkerBarTable()
    {
        chrome.UpdateWorkerBarTable();
    }
    
    public void MainSceneLoadedCommandGetAllianceBuildings()
    {
		if (PlayerProxy.Instance.allianceID > 0) {
			// Fetches city and tower buildings only when the player belongs to an alliance.
			AllianceTerritoryProxy.Instance.GetAllianceBuildingInfo (new int[] { (int)AllianceBuildingType.CITY, (int)AllianceBuildingType.TOWER }, null);
		}        
    }
    
    public void MainSceneLoadedCommandBlockList()
	{
		int playerId = PlayerProxy.Instance.playerId;
		BlockListProxy.Instance.OnGetBlackList(1, 0, playerId);
	}
    
	public void MainSceneLoadedCommandInitChat()
	{
		NetProxy.Instance.OnAssignChatCache(-1);
	}
    
	public void MainSceneLoadedCommandGetPeddlerItems()
	{
		NetProxy.Instance.GetPeddlerItems();
	}
    
	public void MainSceneLoadedCommandGetMerchantItemListInCity()
	{
		MapMerchantProxy.Instance.GetMerchantItemListInCity(true);
	}
    
	public void MainSceneLoadedCommandGetDragonInfo()
	{
		DragonProxy.Instance.GetDragonInfo();
	}
	
	public void MainSceneLoadedCommandInitDisplayPool()
	{
		// Map may be unset here, so the display pool is only built when it exists.
		if(map != null)
			map.hexLayer.initDisplayPool();
	}

	#endregion
	
}
