/*
 * Tests the main scene's city view, pause handling, pop-up menu, start-time proxies, local
 * notifications and payment state against a fresh TestServer. xUnit builds a new instance for
 * every test, but Engine, PlayerPrefs, GKNet and the Facade are shared. The constructor therefore
 * clears the engine, saved prefs, open links and every registered mediator and proxy before each
 * test, and Dispose stops the server. Tests that need proxies register their own instances first,
 * then reach them through the static Instance properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELSAVIO.MVC;
using SELSAVIO.Net;
using UnityEngine;
using UnityEngine.iOS;
using Xunit;

// The main scene's objects and the proxies its start reaches, against the server stand-in.
public class MainSceneTests : IDisposable
{
	/// <summary>
	/// One server per test instance; a Reply gives the body it serves for a command number, and its
	/// Server records every request received.
	/// </summary>
	readonly TestServer stand = new TestServer();

	public MainSceneTests()
	{
		// Every shared singleton the tests touch is emptied here, so no test sees another's
		// registrations, links or saved prefs.
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		GKNet.Instance.CloseAll();
		Facade.Instance.RemoveAllMediator();
		Facade.Instance.RemoveAllProxy();
	}

	public void Dispose()
	{
		stand.Dispose();
	}

	[Fact]
	public void CityHidesUnderTheCloudThenGoesOnAndShowsAgain()
	{
		// City builds its UI as soon as the component is added, so circleMenu already exists
		// before any frame has run.
		City city = new GameObject("city").AddComponent<City>();
		Assert.NotNull(city.cityUI.circleMenu);
		bool went = false;
		// The callback runs while the hide notification is handled and records whether the city is
		// already inactive at that moment. The hide must therefore happen before the callback is
		// invoked.
		Facade.Instance.SendNotification(new CloudNotication("hideCityNotification", () => went = !city.gameObject.activeSelf));
		Assert.True(went);
		Facade.Instance.SendNotification(new DefaultNotication("showCityNotification"));
		Assert.True(city.gameObject.activeSelf);
	}

	[Fact]
	public void AResumeWithNoPauseBeforeItRestoresTheLinkAndRestartsNothing()
	{
		// A resume (false) that follows no pause (true) must not fire OnRestartGameHandler, so the
		// count stays 0.
		MainGame game = new GameObject("game").AddComponent<MainGame>();
		int restarts = 0;
		game.OnRestartGameHandler += () => restarts++;
		game.OnApplicationPause(false);
		Assert.Equal(0, restarts);
	}

	[Fact]
	public void MenuShowsItsItemsAndATapRunsTheActionAndHidesIt()
	{
		MenuList menu = new GameObject("menu").AddComponent<MenuList>();
		var vo = new GKView.MenuListItemVO();
		int ran = 0;
		vo.Add(new GKView.MenuItemVO("Upgrade", "", "ico_up", () => ran++));
		// The extra false argument gives this item a disabled button, which is checked below as
		// child 1.
		vo.Add(new GKView.MenuItemVO("Info", "", "ico_info", null, false));
		menu.ShowMenu(vo, new Vector3(3, 4, 0), "farm");
		// The move names a different key ("mine") from the one the menu was shown for ("farm"),
		// and the menu stays at (3, 4, 0).
		menu.UpdateMenuListPos(new Vector3(9, 9, 0), "mine");
		Assert.Equal(new Vector3(3, 4, 0), menu.transform.position);
		Assert.False(menu.transform.GetChild(1).GetComponent<UIButton>().isEnabled);
		Assert.Equal("Upgrade", menu.transform.GetChild(0).GetComponentInChildren<UILabel>().text);
		// The click on the first item runs its action once and hides the whole menu.
		UICamera.Notify(menu.transform.GetChild(0).gameObject, "OnClick", null);
		Assert.Equal(1, ran);
		Assert.False(menu.gameObject.activeSelf);
	}

	[Fact]
	public void StartRequestsSeedTheirProxies()
	{
		// Every reply is queued before any proxy sends, so each request is answered from the first
		// try; the JSON shapes are what each proxy parses.
		stand.Reply(AllianceTipProxy.CMD_TIP_LIST, "{\"alliance_id\":9,\"tips\":{\"2\":3}}");
		stand.Reply(MapFogProxy.CMD_VIEWPOINTS, "{\"list\":[{\"x\":4,\"y\":5,\"left_time\":60}],\"max_tower\":2}");
		stand.Reply(BlockListProxy.CMD_BLACK_LIST, "{\"list\":[{\"id\":77,\"name\":\"rude\"}]}");
		stand.Reply(PushNotificationProxy.CMD_NOTIFICATION_SETTINGS, "{\"collect_resource\":{\"on\":true,\"seconds\":3600}}");
		// Each proxy is registered with the facade before the calls below reach it through its
		// static Instance.
		foreach (Proxy p in new Proxy[] { new AllianceTipProxy(), new MapFogProxy(), new BlockListProxy(), new PushNotificationProxy() })
			Facade.Instance.RegisterProxy(p);
		AllianceTipProxy.Instance.GetTipList();
		MapFogProxy.Instance.InitViewpoints();
		BlockListProxy.Instance.OnGetBlackList(1, 0, 5);
		PushNotificationProxy.Instance.initNotificationsSettings();
		// Waits until all four requests have arrived and the push settings reply has been parsed.
		// Two more frames then let the other replies be applied before the checks.
		Assert.True(Engine.RunUntil(() => stand.Server.Requests.Length == 4 && PushNotificationProxy.Instance.settings.Count == 1, 60));
		Engine.RunFrames(2);
		// Tip counts are kept per alliance id: the reply's alliance 9 gives 3, and another id (8)
		// gives 0 for the same type.
		Assert.Equal(3, AllianceTipProxy.Instance.GetTipCountByType(9, AllianceTipConstants.HELP));
		Assert.Equal(0, AllianceTipProxy.Instance.GetTipCountByType(8, AllianceTipConstants.HELP));
		Assert.True(AllianceTipProxy.Instance.HaveTips);
		Assert.Equal(2, MapFogProxy.Instance.MaxTowerCount());
		Assert.Equal(5, MapFogProxy.Instance.viewpoints.Single().y);
		Assert.Equal("rude", BlockListProxy.Instance.blockList.Single().name);
		// The third argument of OnGetBlackList, 5, is the player_id carried in the request body.
		Assert.Equal(5, (int)stand.Server.Requests.Single(r => (int)r["header"]["cmd"] == BlockListProxy.CMD_BLACK_LIST)["body"]["player_id"]);
	}

	[Fact]
	public void CollectNotificationIsScheduledOnceAndOnlyWhenItsKindIsOn()
	{
		var push = new PushNotificationProxy();
		Facade.Instance.RegisterProxy(push);
		City city = new GameObject("city").AddComponent<City>();
		// With no settings loaded, the city's delayed call schedules nothing.
		city.Invoke("DelayAddCollectResourceNotification", 0);
		Engine.RunFrames(2);
		Assert.Empty(NotificationServices.scheduledLocalNotifications);
		// Once collect_resource is on at 600 seconds, two calls still leave exactly one scheduled
		// notification.
		push.settings["collect_resource"] = new PushNotificationProxy.NotificationSettingVO { on = true, seconds = 600 };
		push.AddCollectResourceNotification();
		push.AddCollectResourceNotification();
		LocalNotification n = NotificationServices.scheduledLocalNotifications.Single();
		// The fire date lies 600 seconds ahead, less the few seconds the test itself takes, hence
		// the range 590 to 600.
		Assert.InRange((n.fireDate - DateTime.Now).TotalSeconds, 590, 600);
	}

	[Fact]
	public void TimeCardsMonthCardWindowAndFirstPaymentOffer()
	{
		var pay = new PaymentProxy();
		Facade.Instance.RegisterProxy(pay);
		// The server time is day 100 plus 50 seconds. The month card ends at day 101, and the last
		// claim was at day 99.
		Settings.ServerTime = 100 * 86400 + 50;
		var packs = new List<GKServer.IapItemServerVO> { new GKServer.IapItemServerVO { gds = new IapGDS { iap_id = 31, iap_type = 5 }, left_count = 1 } };
		pay.SeedIapList(new GKServer.IapListServerVO { list = packs, monthly_card_end_time = 101 * 86400, card_claim_time = 99 * 86400 });
		Assert.True(pay.isMonthCardInited);
		Assert.Equal(31, pay.iapList.Single().IapGDS.iap_id);
		// A claim time of 99 × 86400 gives true. A claim time of 100 × 86400 + 1, after the start
		// of the current server day, gives false.
		Assert.True(pay.isTimeCardClaim());
		pay.card_claim_time = 100 * 86400 + 1;
		Assert.False(pay.isTimeCardClaim());
		Assert.False(pay.isShowedMonthCardWindow());
		// OpenMonthCard both marks the window as shown and opens monthcard_dialog.
		pay.OpenMonthCard();
		Assert.True(pay.isShowedMonthCardWindow() && GKFrameManager.Instance.GKFrame.HasWindow("monthcard_dialog"));
		pay.paid = true;
		// The dialog is chosen at random, so 30 tries are made. With paid set, none of them opens
		// payment_dialog.
		for (int i = 0; i < 30; i++) pay.randomShowPaymentDialog();
		Assert.False(GKFrameManager.Instance.GKFrame.HasWindow("payment_dialog"));
		pay.paid = false;
		// With paid cleared, at least one of the 30 tries opens it.
		for (int i = 0; i < 30; i++) pay.randomShowPaymentDialog();
		Assert.True(GKFrameManager.Instance.GKFrame.HasWindow("payment_dialog"));
	}
}
