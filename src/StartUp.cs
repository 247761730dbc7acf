using System;
using System.Collections.Generic;
using System.Diagnostics;
using SELSAVIO.MVC;
using SELSAVIO.I18N;
using SELSAVIO.Net;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start, on the root of the Loading scene: registers the proxies and the commands, lets a
/// developer pick the server and test account (DevLogin, in dev builds), connects to the game
/// server and starts the loading chain, whose steps move the loading bar (StartUpMediator). It is kept through the main scene's load until MainGame
/// removes it.
/// </summary>
public class StartUp : MonoBehaviour
{
	public const string MAIN_SCENE = "Main";
	public const string AFTER_NET_CONNECT = "afterNetConnectNotification";

	public static StartUp instance;

	public DevLogin devLogin;
	public Alert alert;
	public ProgressBar progressBar;

	private StartUpMediator mediator;

	void Awake ()
	{
		// A restart during loading finds the earlier start still kept: the new one takes over.
		if (instance != null && instance != this) {
			Destroy (instance.gameObject);
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		Settings.Instance.timeWatch = Stopwatch.StartNew ();
		// The language chosen on DevLogin at an earlier start.
		if (PlayerPrefs.HasKey ("lan")) {
			LanguageManager.currentLanguage = (LanguageConstants)Enum.Parse (typeof (LanguageConstants), PlayerPrefs.GetString ("lan"));
		}
		I18n.lang = LanguageManager.currentLanguage.ToString ();
		devLogin.gameObject.SetActive (false);
		alert.gameObject.SetActive (false);
	}

	/// <summary>
	/// Registers in Start, not Awake: a restart removes every registration after it has loaded
	/// this scene.
	/// </summary>
	void Start ()
	{
		RegisterProxies ();
		RegisterCommands ();
		mediator = new StartUpMediator (this);
		Facade.Instance.RegisterMediator (mediator);
		GKPlatform.Instance.RegisterPlatform ();
		if (GKVersion.IsDev) {
			devLogin.Show (Connect);
		} else {
			Connect ();
		}
	}

	void OnDestroy ()
	{
		if (mediator != null) {
			Facade.Instance.RemoveMediator (mediator);
		}
	}

	/// <summary>
	/// Every proxy that the code looks up by name.
	/// </summary>
	private void RegisterProxies ()
	{
		Proxy[] proxies = {
			new GDSManager (), new NetProxy (), new SocketProxy (), new AssetBundleProxy (),
			new PlayerProxy (), new ItemProxy (), new BuffProxy (), new AllianceResearchProxy (),
			new ResearchProxy (), new TaskProxy (), new CityProxy (), new PaymentProxy (),
			new TutorialProxy (), new MapFogProxy (), new AllianceTipProxy (), new PushNotificationProxy (),
			new BlockListProxy (), new AllianceHelpProxy (), new AllianceProxy (), new BroadcastProxy (),
			new BuildingProxy (), new CircleMenuProxy (), new CrossKVKProxy (), new EvaGiftProxy (),
			new HelperProxy (), new HelpshiftProxy (), new MapMerchantProxy (), new MessageProxy (),
			new PropertyProxy (), new ServerProxy (), new SevenDaysLoginProxy (), new StoreProxy (),
			new ThroneBattleProxy (), new ToasterProxy (), new TroopProxy (), new ActivityLoginProxy (),
			new ActivityProxy (), new AllianceTerritoryProxy (), new DragonProxy (), new EquipProxy (),
			new GameRewardsProxy (), new MapProxy (), new MarchProxy (), new MonsterProxy (),
			new RuneProxy (), new SceneProxy ()
		};
		foreach (Proxy proxy in proxies) {
			Facade.Instance.RegisterProxy (proxy);
		}
	}

	private void RegisterCommands ()
	{
		Facade.Instance.RegisterCommand (AFTER_NET_CONNECT, () => new AfterNetConnectCommand ());
		Facade.Instance.RegisterCommand (NetErrorNotication.NET_ERROR, () => new NetRTSCommand ());
		Facade.Instance.RegisterCommand ("server_maintance", () => new NetRTSCommand ());
		Facade.Instance.RegisterCommand ("forbid_login", () => new NetRTSCommand ());
		Facade.Instance.RegisterCommand ("restart_game", () => new RecoveryCommand ());
		Facade.Instance.RegisterCommand ("reconnect_game", () => new RecoveryCommand ());
		Facade.Instance.RegisterCommand ("main_scene_loaded", () => new MainSceneLoadedCommand ());
		Facade.Instance.RegisterCommand ("cityCommand", () => new CityCommand ());
		Facade.Instance.RegisterCommand (SearchMapNotification.NAME, () => new MapCommand ());
		Facade.Instance.RegisterCommand (PushNoticeNotication.NAME, () => new CheckPushNoticeCommand ());
		Facade.Instance.RegisterCommand (OpenRewardsEffectNotication.NAME, () => new CollectRewardsEffectCommand ());
	}

	/// <summary>
	/// Connects and logs in (NetRTS.ActiveSocket); once connected, takes the server's clock from
	/// its answer and starts the loading chain with the game data.
	/// </summary>
	private void Connect ()
	{
		progressBar.StartDummyPercent ();
		GKNet.Instance.Open<Dictionary<string, string>> (NetAPI.GAME_SERVER, headers => {
			string date;
			if (headers.TryGetValue ("Date", out date)) {
				Settings.ServerTime = (int)DateTimeOffset.Parse (date).ToUnixTimeSeconds ();
			}
		});
		NetRTS.ActiveSocket (() => {
			Facade.Instance.SendNotification (new DefaultNotication (AFTER_NET_CONNECT));
			Facade.Instance.SendNotification (new DefaultNotication ("loadGDSNotification"));
		});
	}

	/// <summary>
	/// The bar is full (ProgressBar.oncomplete at the chain's end): the main scene may show.
	/// </summary>
	public void progressComplete ()
	{
		Settings.InitDone = true;
	}

	public void LoadMainScene ()
	{
		GKLog.Printf ("----GDS loaded: loading the main scene----");
		SceneManager.LoadScene (MAIN_SCENE);
	}
}
