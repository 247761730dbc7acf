/*
 * Connects the MainGame view component to the notification system in both directions. OnRegister
 * subscribes to the scene's load-complete and restart events. Load-complete activates the chrome
 * and city, broadcasts the scene-loaded notifications and, when PlayerProxy reports FTEComplete,
 * schedules the login dialog. Restart is forwarded as a "restart_game" notification. Incoming
 * notifications are routed through the name-to-handler table from ListNotificationInterests to
 * toggle the map, world list and mini map, drive the current circle menu and show system errors.
 * SwitchView sets which circle menu the later menu notifications act on.
 */
using System;
using SELSAVIO.MVC;
using SELSAVIO;

/// <summary>
/// Links MainGame events and scene notifications to view changes.
/// </summary>
public class MainGameMediator:Mediator {
    public const string NAME = "MainGameMediator";

	public MainGameMediator(object viewComponent):base(NAME, viewComponent) {
        
		
	}

	public override void OnRegister() {
		// MainGame here is the ViewComponent property below, so the view component must be a
		// MainGame before registration or these subscriptions throw on null.
		MainGame.LoadMainSceneComplete += LoadMainSceneComplete;
		MainGame.OnRestartGameHandler += OnRestartGame;
	}
	
	public override void OnRemove() {
		
	}

	/// <summary>
	/// Uses an as-cast, so it yields null when the view component is not a MainGame.
	/// </summary>
	private MainGame MainGame {
		get { return ViewComponent as MainGame; }
	}

	/// <summary>
	/// Unsubscribes first so the scene setup runs only once.
	/// </summary>
	private void LoadMainSceneComplete(System.Object sender, EventArgs e) {
		MainGame.LoadMainSceneComplete -= LoadMainSceneComplete;
		
		MainGame.ShowChrome ();
		MainGame.ShowCity ();
		
		// ShowChrome must run before these notifications, since it activates the city and chrome
		// they use.
		this.SendNotification (new DefaultNotication ("main_scene_loaded"));
		this.SendNotification (new DefaultNotication ("cityCommand"));
		
		if(PlayerProxy.Instance.FTEComplete)
		{
			// Invoke finds the private ShowLoginDialog by name, so renaming it breaks this call;
			// the delay is 1 second.
			MainGame.Invoke("ShowLoginDialog",1);
		}
	}

	public override System.Collections.Generic.IDictionary<string, Action<SELSAVIO.MVC.INotification>> ListNotificationInterests()
	{
		System.Collections.Generic.Dictionary<string,Action<SELSAVIO.MVC.INotification>> dict = new System.Collections.Generic.Dictionary<string, Action<SELSAVIO.MVC.INotification>>();
		// Keys are matched exactly, so each must keep the casing its sender uses;
		// "exitworldnotification" is all lower case while "enterworldNotification" is not.
		dict.Add("enterworldNotification",this.ShowWorldList);
		dict.Add("exitworldnotification",this.HideWorldList);
		dict.Add ("enter_mini_map", this.ShowMiniMap);
		dict.Add ("exit_mini_map", this.HideMiniMap);
		dict.Add ("switchView", this.SwitchView);
		dict.Add ("ShowMenuListNotification", this.ShowMenuList);
		dict.Add ("UpdateMenuListTitleNotification", this.UpdateMenuListTitle);
		dict.Add ("UpdateMenuListPosNotification", this.UpdateMenuPos);
		dict.Add ("hideMenuListNotification", this.HideMenuList);
		
		dict.Add ("SYSTEM_ERROR_MSG", this.ShowSystemMsg);
		return dict;
	}
	
	private void OnRestartGame()
	{
		// Turns MainGame's long-pause restart event into a broadcast notification for other
		// listeners.
		this.SendNotification(new DefaultNotication("restart_game"));
	}

	/// <summary>
	/// Before settings finish, system errors are not shown.
	/// </summary>
	private void ShowSystemMsg (SELSAVIO.MVC.INotification obj)
	{
		// The payload must be a GKSystemNotification, since any other type leaves notification
		// null.
		GKSystemNotification notification = obj as GKSystemNotification;
		if (Settings.InitDone) {
			if (GKVersion.IsDev) {
				GKAlert.Show (notification.err, "Fatal Error", GKClient.ALERT_LEVEL.ERROR, GKClient.ButtonFlag.LEFT);
				UnityEngine.Debug.LogError (notification.err);
			} else {
				GKAlert.Show(SELSAVIO.I18N.I18n.T("alert.client.fatalerror", null),
					string.Empty,
					GKClient.ALERT_LEVEL.NOTICE, GKClient.ButtonFlag.LEFT);
			}				
		}
	}

	private void ShowMiniMap (SELSAVIO.MVC.INotification obj)
	{
		// Entering the mini map hides both the map and the world list; leaving it shows the map
		// again.
		MainGame.Instance.map.gameObject.SetActive(false);
		MainGame.Instance.worldList.gameObject.SetActive(false);				
	}

	private void HideMiniMap (SELSAVIO.MVC.INotification obj)
	{
		MainGame.Instance.map.gameObject.SetActive(true);
		MainGame.Instance.worldList.gameObject.SetActive(false);	
	}

	private void ShowWorldList (SELSAVIO.MVC.INotification obj)
	{
		// The world list replaces the map while open, and HideWorldList swaps them back.
		MainGame.Instance.map.gameObject.SetActive(false);
		MainGame.Instance.worldList.gameObject.SetActive(true);		
	}
	
	private void HideWorldList (SELSAVIO.MVC.INotification obj)
	{
		MainGame.Instance.map.gameObject.SetActive(true);
		MainGame.Instance.worldList.gameObject.SetActive(false);		
	}
	
	private void ShowMenuList (SELSAVIO.MVC.INotification obj)
	{
		ShowMenuListNotification notify = obj as ShowMenuListNotification;
		// Acts on whichever menu SwitchView last selected; the payload must be a
		// ShowMenuListNotification.
		MainGame.currentMenuList.ShowMenu (notify.itemVO, notify.pos, notify.obj);
	}
	
	private void UpdateMenuListTitle (SELSAVIO.MVC.INotification obj)
	{
		
	}

	private void UpdateMenuPos (SELSAVIO.MVC.INotification obj)
	{
		UpdateMenuListPosNotification notify = obj as UpdateMenuListPosNotification;
		MainGame.currentMenuList.UpdateMenuListPos (notify.pos, notify.obj);
	}
	
	private void HideMenuList (SELSAVIO.MVC.INotification obj)
	{
		MainGame.currentMenuList.HideMenu ();;
	}
	
	private void SwitchView (SELSAVIO.MVC.INotification obj)
	{
		// Switches the menu only when the view really changed, then leaves the world list if it is
		// open.
		if (MainGame.state == SceneState.city) {
			if (MainGame.currentMenuList != MainGame.city.cityUI.circleMenu) {
				MainGame.ShowCity ();
				MainGame.currentMenuList = MainGame.city.cityUI.circleMenu;
			}
		} else {
			if (MainGame.currentMenuList != MainGame.map.mapUI.circleMenu) {
				MainGame.ShowMap();
				MainGame.currentMenuList = MainGame.map.mapUI.circleMenu;
			}
		}
		
		if (MainGame.worldList.gameObject.activeInHierarchy) {
			// This name is routed to HideWorldList in the table above, which shows the map and
			// hides the world list.
			this.SendNotification (new WorldNotication ("exitworldnotification"));
		}
	}
}
