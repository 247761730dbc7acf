/*
 * Exercises the game's proxies in isolation. Every test starts with Fresh, which resets the
 * engine, empties the shared Facade singleton and registers a Listener for the notification names
 * the test cares about. The test then registers only the proxies it needs. It seeds them directly
 * or through TestServer replies. Finally it checks both what the proxies answer and which
 * notifications they sent, in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

// The proxies that hold the player's state, seeded and read as the game does.
public class ProxyTests
{
	/// <summary>
	/// A mediator that subscribes to the given names and records each notification it hears, in
	/// arrival order. Heard keeps the Name and Got keeps the notification itself, so a test can
	/// check the order and also cast to the concrete notification type.
	/// </summary>
	class Listener : Mediator
	{
		public List<string> Heard = new List<string>();
		public List<INotification> Got = new List<INotification>();
		public Listener(params string[] names) : base("Listener", null)
		{
			// Every name maps to the same recording handler. A repeated name overwrites its entry,
			// leaving one handler per name.
			foreach (string n in names) interests[n] = x => { Heard.Add(x.Name); Got.Add(x); };
		}
		readonly Dictionary<string, Action<INotification>> interests = new Dictionary<string, Action<INotification>>();
		/// <summary>
		/// Returns the live dictionary that the constructor filled.
		/// </summary>
		public override IDictionary<string, Action<INotification>> ListNotificationInterests() { return interests; }
	}

	/// <summary>
	/// The Facade is process-wide, so mediators, commands and proxies left by an earlier test are
	/// removed before the new Listener is registered. The Listener is returned so the test can read
	/// what it heard.
	/// </summary>
	static Listener Fresh(params string[] names)
	{
		Engine.Reset();
		Facade f = Facade.Instance;
		f.RemoveAllMediator(); f.RemoveAllCommand(); f.RemoveAllProxy();
		Listener l = new Listener(names);
		f.RegisterMediator(l);
		return l;
	}

	[Fact]
	public void AccountResetForgetsTheAccountButNotTheDevice()
	{
		// With no names, the Listener hears nothing; only the proxy's statics are checked here.
		Fresh();
		// MobileID is read before the reset and must come back unchanged and non-empty. UserID
		// drops to 0 and OrgMobileID to the empty string.
		string device = AccountProxy.MobileID;
		AccountProxy.UserID = 42;
		AccountProxy.OrgMobileID = "first-phone";
		AccountProxy.ResetAccountInfo();
		Assert.Equal(0, AccountProxy.UserID);
		Assert.Equal("", AccountProxy.OrgMobileID);
		Assert.Equal(device, AccountProxy.MobileID);
		Assert.NotEmpty(device);
	}

	[Fact]
	public void BroadcastQueuesItsTextAndMenuHidesThroughTheirNotifications()
	{
		Listener l = Fresh("broadcast_change", "hideMenuListNotification");
		Facade.Instance.RegisterProxy(new BroadcastProxy());
		Facade.Instance.RegisterProxy(new CircleMenuProxy());
		// The queued text is the key with the "@@" prefix, the form I18n.T returns for a key it
		// cannot find.
		BroadcastProxy.Instance.ParseBroadcast("broadcast.king", null);
		CircleMenuProxy.Instance.HideMenu();
		Assert.Equal("@@broadcast.king", BroadcastProxy.Instance.broadcasts.Dequeue());
		// Each call sends its own notification, so the listener hears exactly these two, in call
		// order.
		Assert.Equal(new[] { "broadcast_change", "hideMenuListNotification" }, l.Heard);
	}

	/// <summary>
	/// Registers the game-data manager and loads it with an empty callback. Callers assert right
	/// after Load returns, so they depend on the tables being readable at that point.
	/// </summary>
	static void LoadGds()
	{
		Facade.Instance.RegisterProxy(new GDSManager());
		GDSManager.Instance.Load(() => { });
	}

	[Fact]
	public void SkillStarsAndRuneGroupsReplaceTheirEarlierBonuses()
	{
		Listener l = Fresh("property_change");
		LoadGds();
		Facade.Instance.RegisterProxy(new PropertyProxy());
		Facade.Instance.RegisterProxy(new StoreProxy());
		PropertyConstants p = (PropertyConstants)101;
		// Skill 100 at star 1 raises a base of 200 to 220, a 10% bonus.
		PropertyProxy.Instance.addUpdateEffect(100, 1, PropertySourceConstants.DRAGON_SKILL);
		Assert.Equal(220f, PropertyProxy.Instance.GetProperty(p, 200));
		// Star 2 of skill 100 replaces its star-1 entry instead of adding to it. With skill 101
		// added as well, the absolute buff on 200 is 30.
		PropertyProxy.Instance.addUpdateEffect(100, 2, PropertySourceConstants.DRAGON_SKILL);
		PropertyProxy.Instance.addUpdateEffect(101, 1, PropertySourceConstants.DRAGON_SKILL);
		Assert.Equal(30f, PropertyProxy.Instance.GetAbsBuff(p, 200));
		// Rune 2 raises gathering speed from 100 to 115.
		PropertyProxy.Instance.addUpdateEffect(2, 1, PropertySourceConstants.RUNE);
		Assert.Equal(115f, PropertyProxy.Instance.GetProperty(PropertyConstants.RESOURCE_GETHERING_SPEED, 100));
		// Rune 1 replaces rune 2's earlier bonus, so gathering speed falls back to 100 and march
		// speed gains instead, from 10 to 11.
		PropertyProxy.Instance.addUpdateEffect(1, 1, PropertySourceConstants.RUNE);
		Assert.Equal(100f, PropertyProxy.Instance.GetProperty(PropertyConstants.RESOURCE_GETHERING_SPEED, 100));
		Assert.Equal(11f, PropertyProxy.Instance.GetProperty(PropertyConstants.HERO_MARCH_SPEED, 10));
		// The rune swap leaves the skill bonus untouched.
		Assert.Equal(30f, PropertyProxy.Instance.GetAbsBuff(p, 200));
		// Five addUpdateEffect calls produce five property_change notifications.
		Assert.Equal(5, l.Heard.Count);
		// An id with no price, such as 1, yields 0 rather than throwing.
		Assert.Equal(300, StoreProxy.Instance.getStorePrice(20311));
		Assert.Equal(0, StoreProxy.Instance.getStorePrice(1));
	}

	[Fact]
	public void GdsBuffCommandSeedsOneBuffPerSubTypeThenAsksForThePlayersBuffs()
	{
		Listener l = Fresh("playerBuffNotification");
		LoadGds();
		Facade.Instance.RegisterProxy(new BuffProxy());
		// Sending the notification runs the command at once: its effects are checked as soon as
		// SendNotification returns.
		Facade.Instance.RegisterCommand("gdsBuffNotification", () => new GdsBuffCommand());
		Facade.Instance.SendNotification(new DefaultNotication("gdsBuffNotification"));
		// Exactly one buff per sub-type comes back, 101 then 1101, and none of them is STATUS_ON
		// yet. The command then sends playerBuffNotification once.
		Assert.Equal(new[] { 101, 1101 }, BuffProxy.Instance.getAllPlayerBuffs().ConvertAll(b => b.subType));
		Assert.All(BuffProxy.Instance.getAllPlayerBuffs(), b => Assert.NotEqual(BuffVO.STATUS_ON, b.status));
		Assert.Equal(new[] { "playerBuffNotification" }, l.Heard);
	}

	[Fact]
	public void ThroneKingsHelpListAndMerchantGoodsComeFromTheServer()
	{
		Listener l = Fresh("update_alliance_help", "update_city_peddler_flag");
		// TestServer answers each command number with the JSON registered by Reply. The state is
		// read after the stand is disposed, so the replies must already be stored by then.
		using (TestServer stand = new TestServer())
		{
			stand.Reply(17511, "{\"list\":[{\"job_id\":5},{\"job_id\":6}]}");
			stand.Reply(17531, "{\"list\":[{\"item_id\":20301}]}");
			stand.Reply(17501, "{\"1\":{\"state\":3,\"king\":{\"playerName\":\"Ann\"}}}");
			stand.Reply(17502, "{\"list\":[{\"playerName\":\"Ann\"},{\"playerName\":\"Bo\"}]}");
			Facade.Instance.RegisterProxy(new AllianceHelpProxy());
			Facade.Instance.RegisterProxy(new MapMerchantProxy());
			Facade.Instance.RegisterProxy(new ThroneBattleProxy());
			bool done = false;
			// The callbacks are nested, so each request goes out only after the previous reply is
			// handled. The merchant request below runs alongside this chain.
			ThroneBattleProxy.Instance.GetKingList(() => ThroneBattleProxy.Instance.GetThroneInfo(() =>
				AllianceHelpProxy.Instance.GetAllianceHelpList(() => done = true)));
			MapMerchantProxy.Instance.GetMerchantItemListInCity(true);
			// Waits until the chain's last callback has run and both the help and merchant
			// notifications have arrived, giving up after 60.
			Assert.True(Engine.RunUntil(() => done && l.Heard.Count == 2, 60));
		}
		Assert.Equal(2, AllianceHelpProxy.Instance.helpList.Count);
		Assert.Equal(20301, Convert.ToInt32(MapMerchantProxy.Instance.cityItems[0]["item_id"]));
		Assert.Contains("update_alliance_help", l.Heard);
		// Kid 1's reply has state 3 and a king, which yields a peace-state ThroneVO; its two
		// history kings come from the 17502 list. Kid 2 is absent from the reply and reads as not
		// open.
		ThroneVO throne = ThroneBattleProxy.Instance.GetThroneInfoByKid(1);
		Assert.True(throne.IsPeace);
		Assert.Equal("Ann", throne.king.playerName);
		Assert.Equal(2, throne.historyKings.Count);
		Assert.True(ThroneBattleProxy.Instance.GetThroneInfoByKid(2).IsNotOpen);
	}

	/// <summary>
	/// Builds a city from the given kingdom with slot = type * 10 + level, so every slot is unique
	/// and predictable: the castle, type 1 at level 5, sits in slot 15. The troops include a zero
	/// count and a type 501 so the filters can be checked.
	/// </summary>
	static CityVO City(int kid)
	{
		CityVO city = new CityVO { id = 9, from_world_id = kid };
		int[][] rows = { new[] { 1, 5 }, new[] { 10, 2 }, new[] { 10, 3 }, new[] { 18, 1 } };
		foreach (int[] r in rows) city.Buildings.Add(new BuildingVO(null) { type_id = r[0], level = r[1], slot = r[0] * 10 + r[1] });
		city.troops.Add(new GKClient.TroopVO { type_id = 101, count = 10 });
		city.troops.Add(new GKClient.TroopVO { type_id = 201, count = 0 });
		city.troops.Add(new GKClient.TroopVO { type_id = 501, count = 4 });
		return city;
	}

	[Fact]
	public void SeededCityAnswersItsBuildingsTroopsPowerAndWorkers()
	{
		Listener l = Fresh("update_city_defense");
		LoadGds();
		Facade.Instance.RegisterProxy(new CityProxy());
		Facade.Instance.RegisterProxy(new BuildingProxy());
		// SeedCity links each building back to the seeded city, although they were made with a
		// null city.
		CityProxy.Instance.SeedCity(City(GKGameVO.kid));
		CityVO c = CityProxy.Instance.City;
		Assert.Same(c, c.Buildings[0].city);
		Assert.Equal(15, c.getCastleBuilding().slot);
		// Two type-10 buildings exist, at levels 2 and 3; the higher one is found.
		Assert.Equal(3, c.FindHighLevelBuildingByType(10).level);
		Assert.Equal(2500f, BuildingProxy.Instance.GetBuildingsEffects(10, PropertyConstants.REINFORCE_TOTAL));
		Assert.True(CityProxy.Instance.IsResDisplay(ResourceConstants.STONE));
		Assert.False(CityProxy.Instance.IsResDisplay(ResourceConstants.ORE));
		// Only type 101 comes back: 201 has a count of 0, and 501 is left out as well.
		Assert.Equal(new[] { 101 }, c.FindPlayerTroops().ConvertAll(t => t.type_id));
		Assert.Equal(20, c.troopPower());
		Assert.Equal(5 * 20 + 5 * 8, c.buildingPower());
		// A first castle level: 60 s and 200 resources, at the game config's rates, rounded up.
		Assert.Equal(2, c.instantBuildingCostGold(new BuildingVO(c) { type_id = 1 }));
		// The city's from_world_id equals GKGameVO.kid, so it counts as at home.
		Assert.False(CityProxy.Instance.isCrossKVK());
		// Worker 1 is busy until 50 and worker 2 is idle. While one worker is idle, IsWorkersBusy
		// returns null.
		var busy = new GKClient.Worker { id = 1, type = WorkerType.BUILDING, status = WorkerStatus.BUSY, end_time = 50 };
		CityProxy.Instance.SeedWorkers(new List<GKClient.Worker> { busy, new GKClient.Worker { id = 2, type = WorkerType.BUILDING } });
		Assert.Null(c.IsWorkersBusy(WorkerType.BUILDING));
		// GetWorkers hands back the proxy's own worker objects, so these edits change what the
		// city sees. With both busy, IsWorkersBusy returns worker 2, whose end_time of 20 comes
		// before worker 1's 50.
		CityProxy.Instance.GetWorkers(WorkerType.BUILDING)[1].status = WorkerStatus.BUSY;
		CityProxy.Instance.GetWorkers(WorkerType.BUILDING)[1].end_time = 20;
		Assert.Equal(2, c.IsWorkersBusy(WorkerType.BUILDING).id);
		// Only one update_city_defense is sent over all of this.
		Assert.Single(l.Heard);
	}

	[Fact]
	public void CityAwayFromHomeMayNotCrossAgain()
	{
		Fresh();
		Facade.Instance.RegisterProxy(new CityProxy());
		Facade.Instance.RegisterProxy(new CrossKVKProxy());
		// The cross window is open to worlds 1 and 2 from 0 to int.MaxValue, so only the city's
		// own world decides the outcome.
		CrossKVKProxy.Instance.crossData = new kvkCrossDataVO { is_open = 1, cross_world_list = { 1, 2 }, start_time = 0, end_time = int.MaxValue };
		CityProxy.Instance.City = City(1);
		Assert.True(CrossKVKProxy.Instance.canCross(2));
		// A city from world 7, which differs from the game's kid, counts as crossed and may not
		// cross again, even to an open world.
		CityProxy.Instance.City = City(7);
		Assert.True(CityProxy.Instance.isCrossKVK());
		Assert.False(CrossKVKProxy.Instance.canCross(2));
	}

	[Fact]
	public void HelperGoesToTheCastleAndAMailLinkToItsCell()
	{
		Listener l = Fresh(GotoSlotNotication.NAME, SearchMapNotification.NAME);
		LoadGds();
		foreach (Proxy p in new Proxy[] { new CityProxy(), new HelperProxy(), new MessageProxy() }) Facade.Instance.RegisterProxy(p);
		CityProxy.Instance.SeedCity(City(GKGameVO.kid));
		// The BUILDING target resolves to the castle's slot 15 from City and is sent as a
		// GotoSlotNotication.
		HelperProxy.Instance.Goto((int)HelperConstants.BUILDING);
		// The map link carries the local coordinates and the current kingdom, GKGameVO.kid.
		MessageProxy.Instance.LinkToMapCoord(12, 34);
		Assert.Equal(15, ((GotoSlotNotication)l.Got[0]).slot);
		var map = (SearchMapNotification)l.Got[1];
		Assert.Equal(new[] { 12, 34, GKGameVO.kid }, new[] { map.localX, map.localY, map.kid });
		Assert.Equal(4, HelperProxy.GetOpenLevel());
	}

	[Fact]
	public void TroopsListHighTiersFirstAndCellsBelongToTheKingdomAroundThem()
	{
		Fresh();
		Facade.Instance.RegisterProxy(new TroopProxy());
		Facade.Instance.RegisterProxy(new ServerProxy());
		var troops = new List<int> { 101, 203, 102, 201 }.ConvertAll(id => new GKClient.TroopVO { type_id = id });
		// SortRules puts 203 first and 201 last, with 101 ahead of 201.
		troops.Sort(TroopProxy.Instance.SortRules);
		Assert.Equal(new[] { 203, 102, 101, 201 }, troops.ConvertAll(t => t.type_id));
		ServerProxy.Instance.servers.Add(new GKClient.ServerVO { kid = 1, maxX = 399, maxY = 799 });
		ServerProxy.Instance.servers.Add(new GKClient.ServerVO { kid = 2, minX = 400, maxX = 799, maxY = 799 });
		// Kingdom 1 has no minX set. X 399 and x 400 fall on either side of the border, and x 900,
		// which no server covers, yields 0. The int and MapCoord overloads agree.
		Assert.Equal(new[] { 1, 2, 0 }, new[] { ServerProxy.Instance.GetKingDomByWorldCoord(399, 5), ServerProxy.Instance.GetKingDomByWorldCoord(new MapCoord(400, 5)), ServerProxy.Instance.GetKingDomByWorldCoord(900, 0) });
		Assert.False(ServerProxy.Instance.HaveKingDomByWorldCoord(900, 0));
		Assert.Equal(GKGameVO.kid, ServerProxy.Instance.GetCurrentServerVO().kid);
	}

	[Fact]
	public void PlayerSeedFillsTheStateAndStaminaGrowsToItsCap()
	{
		Listener l = Fresh("resource_change", "init_player_status");
		LoadGds();
		foreach (Proxy p in new Proxy[] { new PlayerProxy(), new PropertyProxy(), new MapFogProxy() }) Facade.Instance.RegisterProxy(p);
		// stamina_update is 10000 s before ServerTime, so CurrentStamina adds that much recovery
		// to the seeded 20.
		PlayerProxy.Instance.Seed(new GKServer.ReceiveInitPlayerVO { player_name = "Ann", level = 3, food = 1000, gold = 50, stamina = 20, stamina_update = Settings.ServerTime - 10000 });
		Assert.Equal(new object[] { "Ann", 3, 1000L, 50 }, new object[] { PlayerProxy.Instance.Name, PlayerProxy.Instance.Level, PlayerProxy.Instance.Food, PlayerProxy.Instance.Gold });
		// 20 + 10000 × 0.0033 = 53.
		Assert.Equal(53, PlayerProxy.Instance.CurrentStamina);
		// A +20% recovery buff: 20 + 10000 s * 0.0033 * 1.2.
		GDSManager.Instance.runeGDS.Add(new RuneGDS { ID = 9, EFFECT = "[[8,20]]" });
		PropertyProxy.Instance.addUpdateEffect(9, 0, PropertySourceConstants.RUNE);
		// The exact result of 59.6 comes out as 59, so the value is truncated, not rounded.
		Assert.Equal(59, PlayerProxy.Instance.CurrentStamina);
		// Moving staminaTime back another 100000 s would yield far more than 120, so 120 is the
		// cap.
		PlayerProxy.Instance.playerVO.staminaTime -= 100000;
		Assert.Equal(120, PlayerProxy.Instance.CurrentStamina);
		// The diff fields hold new minus old: food 1500 − 1000 = 500 and gold 40 − 50 = −10.
		PlayerProxy.Instance.SeedResource(new GKServer.ApiResourceVO { food = 1500, gold = 40 });
		Assert.Equal(new long[] { 500, -10 }, new long[] { PlayerProxy.Instance.diffFood, PlayerProxy.Instance.diffGold });
		// IsEnoughRes accepts an amount equal to the stock and refuses one more.
		Assert.True(PlayerProxy.Instance.IsEnoughRes(ResourceConstants.FOOD, 1500));
		Assert.False(PlayerProxy.Instance.IsEnoughRes(ResourceConstants.FOOD, 1501));
		Assert.Equal(new[] { "resource_change", "init_player_status", "resource_change" }, l.Heard);
	}

	[Fact]
	public void ItemCountChangesAreToldAndAZeroCountRemovesTheItem()
	{
		Listener l = Fresh("player_item_change");
		LoadGds();
		Facade.Instance.RegisterProxy(new ItemProxy());
		Facade.Instance.RegisterProxy(new PlayerProxy());
		ItemProxy.Instance.SeedGdsItems();
		// Keys are item ids as strings. Id 1 is dropped on seeding while 20301 keeps its count,
		// and seeding sends no player_item_change.
		ItemProxy.Instance.SeedPlayerItems(new Dictionary<string, int> { { "20301", 3 }, { "1", 5 } });
		Assert.Equal(3, ItemProxy.Instance.getPlayerItemCount(20301));
		Assert.Null(ItemProxy.Instance.getPlayerItemVO(1));
		Assert.Empty(l.Heard);
		// A count of 0 removes 20301, 20311 is added, and id 1 is again ignored. Only the two real
		// changes are told, each ItemNotication carrying the item with its new count, 0 for the
		// removed one.
		ItemProxy.Instance.ChangePlayerItems(new Dictionary<string, int> { { "20301", 0 }, { "20311", 2 }, { "1", 4 } });
		Assert.Null(ItemProxy.Instance.getPlayerItemVO(20301));
		Assert.Equal(2, ItemProxy.Instance.getPlayerItemCount(20311));
		var told = l.Got.ConvertAll(n => ((ItemNotication)n).item);
		Assert.Equal(new[] { 20301, 20311 }, told.ConvertAll(i => i.id));
		Assert.Equal(new[] { 0, 2 }, told.ConvertAll(i => i.count));
	}

	[Fact]
	public void TaskListIsReseededInPlaceCutOrExtendedAndTold()
	{
		Listener l = Fresh("updateTaskListNotification");
		Facade.Instance.RegisterProxy(new TaskProxy());
		// Only mission_id is set on each GDS entry, and it becomes the TaskVO's id.
		Func<int, GKServer.ApiTaskVO> task = id => new GKServer.ApiTaskVO { current_gds = new TaskGDS { mission_id = id } };
		TaskProxy.Instance.initPlayerTasks(new List<GKServer.ApiTaskVO> { task(1), task(2) });
		TaskVO first = TaskProxy.Instance.getPlayerTasks()[0];
		// A shorter list trims the held list and overwrites the remaining entry in place, so the
		// first TaskVO object survives with id 3.
		TaskProxy.Instance.updatePlayerTasks(new List<GKServer.ApiTaskVO> { task(3) });
		Assert.Same(first, TaskProxy.Instance.getPlayerTasks().Single());
		Assert.Equal(3, first.id);
		// A longer list appends new entries after the reused one.
		TaskProxy.Instance.updatePlayerTasks(new List<GKServer.ApiTaskVO> { task(4), task(5), task(6) });
		Assert.Equal(new[] { 4, 5, 6 }, TaskProxy.Instance.getPlayerTasks().ConvertAll(t => t.id));
		// Two updateTaskListNotification sends arrive over the three calls.
		Assert.Equal(2, l.Heard.Count);
	}

	[Fact]
	public void TimedTasksSortCompletedFirstThenByPlace()
	{
		Fresh();
		Facade.Instance.RegisterProxy(new TaskProxy());
		// Each row is status then pos; status 1 marks the completed task.
		foreach (int[] t in new[] { new[] { 0, 1 }, new[] { 0, 2 }, new[] { 1, 3 } })
			TaskProxy.Instance.updatePlayerTimeTask(new GKServer.ApiAllianceTaskVO { status = t[0], pos = t[1] }, null, (int)TaskType.USER);
		// The completed task, pos 3, sorts first, and the rest follow by ascending pos.
		Assert.Equal(new[] { 3, 1, 2 }, TaskProxy.Instance.getTimeTaskList((int)TaskType.USER).ConvertAll(t => t.pos));
	}
}
