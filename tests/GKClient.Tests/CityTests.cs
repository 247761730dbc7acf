/*
 * Drives the city through the host session's text commands and checks two things: the scene
 * objects, and the requests the server received, read back by command number through Sent. Each
 * test calls Start only after its Reply overrides, so the start-up receives the changed reply.
 * Start waits until the quest label has text. The small static helpers read live state from the
 * MainGame and GKFrameManager singletons at the moment they are called, so they are safe to use
 * inside RunUntil conditions.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

// The city from the host's start: its slots, a tapped building's menu, building and upgrading,
// the builders and the jobs' ends, going to a slot and the embassy; the test's own replies answer first.
public class CityTests : GameStart
{
	/// <summary>
	/// Waits for any non-empty quest text, so the slot and menu checks never run before the quest
	/// label has been filled.
	/// </summary>
	void Start() { Start(until: () => MainGame.Instance.chrome.leftLayout.lblQuest.text != ""); }

	void Tap(params string[] names)
	{
		// An empty reply from tap means the target was found and active. Any other reply, such as
		// the "no active" text seen in the max-level test, fails here at the step that caused it.
		foreach (string name in names) Assert.Equal("", session.Execute("tap " + name));
	}

	static Slot Slot(int id) { return MainGame.Instance.city.Slots.Find(s => s.Id == id); }
	static MenuList Menu { get { return MainGame.Instance.currentMenuList; } }
	/// <summary>
	/// "Idle" means the free builder has no job. Any other text (a running timer) means a job is in
	/// progress, which is how the tests below detect a started or finished job.
	/// </summary>
	static string FreeBuilder { get { return MainGame.Instance.chrome.rightLayout.freeBuildingWorker.lblTime.text; } }
	/// <summary>
	/// Checks by window id whether the frame currently holds that window. The ids are the ones
	/// passed to Show, such as "buildingList" or QuickWindow.ID.
	/// </summary>
	static bool Window(string id) { return GKFrameManager.Instance.GKFrame.HasWindow(id); }

	[Fact]
	public void TheSlotsHoldTheCitysBuildingsAndTappedGroundBuildsABarracksThatTheFreeBuilderFinishes()
	{
		Start();
		// Only slots whose name parses as an integer are counted. Ids are not contiguous: the farm
		// sits on slot 100.
		Assert.Equal(31, MainGame.Instance.city.Slots.Count(s => Utils.IsInt(s.name)));
		Assert.Equal("castle", Slot(0).Building.name);
		Assert.Equal("embassy", Slot(13).Building.name);
		Assert.Equal("farm", Slot(100).Building.name);
		Assert.True(Slot(2).isGround);
		// The castle can be upgraded (walls 4 stand), so it carries the upgrade arrow.
		Assert.True(Slot(0).Building.transform.Find("upgradeArrow").gameObject.activeSelf);
		Tap("ground");
		// The building list window does not exist right after the tap. One second of engine time
		// lets it open before the check.
		Engine.RunFor(1);
		Assert.True(Window("buildingList"));
		var list = (BuildListMediator)Facade.Instance.RetrieveMediator(BuildListMediator.NAME);
		// Slot 2 is ground, so the list offers what can be built there, and every entry carries
		// that slot number.
		Assert.Equal(new[] { "barracks", "hospital" }, list.BuildingVOList.Select(b => b.type_name));
		Assert.All(list.BuildingVOList, b => Assert.Equal(2, b.slot));

		// Its first row's detail builds the barracks there: the builder's job shows on the HUD.
		Tap("btnBuild", "btnBuild");
		// The slot shows the barracks only after the build request has been answered, so the test
		// waits instead of checking at once.
		Assert.True(Engine.RunUntil(() => Slot(2).Building.name == "barracks", 30));
		// Single fails if the build was sent twice. The two btnBuild taps (the list row, then the
		// detail) must produce exactly one request.
		JObject body = (JObject)Sent(13036).Single()["body"];
		Assert.Equal(2, (int)body["slot"]);
		Assert.Equal(5, (int)body["type_id"]);
		// Gold 0 marks a plain build paid with resources; BuildNowPaysTheInstantGold sends a
		// non-zero amount for the same field.
		Assert.Equal(0, (int)body["gold"]);
		Assert.NotEqual("Idle", FreeBuilder);

		// The free builder finishes it (17561): the barracks is level 1 and its panel the next level's.
		Tap("freeBuildingWorker");
		Assert.True(Engine.RunUntil(() => FreeBuilder == "Idle", 30));
		// The level is read from CityProxy's data rather than the scene, so the finished job must
		// have updated the model.
		Assert.Equal(1, CityProxy.Instance.City.Buildings.Find(b => b.slot == 2).level);
		Tap("barracks", "ico_upgrade");
		// The upgrade panel titles the next level, so a level 1 barracks shows "Lv 2".
		Assert.Contains("lblTitle \"Barracks Lv 2\"", session.Execute("screen"));
	}

	[Fact]
	public void ABuildingsMenuItemOpensItsDetailWhoseBuildSendsTheUpgradeAndPutsTheWorkerOnTheHud()
	{
		Start();
		Assert.Equal("Idle", FreeBuilder);
		Tap("embassy");
		// The menu's order matters: the next tap picks ico_upgrade by name, but this assert also
		// pins the positions.
		Assert.Equal(new[] { "ico_upgrade", "ico_building_info", "ico_reinforce" }, Menu.itemVO.menuList.Select(i => i.spriteName));
		Tap("ico_upgrade");
		Assert.True(Window("buildingDetail"));
		// The second figure matches the 50000 food in the shipped 13110 reply, which the
		// quick-shop test lowers to make a build unaffordable.
		Assert.Contains("lblFood \"2,000/50,000\"", session.Execute("screen"));
		Tap("btnBuild");
		// Both conditions are awaited together, because the request and the HUD timer do not
		// change in the same frame.
		Assert.True(Engine.RunUntil(() => Sent(13037).Length == 1 && FreeBuilder != "Idle", 30));
		Assert.Equal(4, (int)Sent(13037)[0]["body"]["building_id"]);
		Assert.False(Window("buildingDetail"));
	}

	[Fact]
	public void BuildNowPaysTheInstantGold()
	{
		Start();
		Tap("castle", "ico_upgrade", "btnBuildNow");
		Assert.True(Engine.RunUntil(() => Sent(13037).Length == 1, 30));
		// Working the figures in the comment below: 3600 s × 0.02 = 72 and 40,000 × 0.001 = 40,
		// which add up to the 112 checked next.
		Assert.Equal(1, (int)Sent(13037)[0]["body"]["building_id"]);
		// An hour at 0.02 gold a second and 40,000 resources at 0.001.
		Assert.Equal(112, (int)Sent(13037)[0]["body"]["gold"]);
	}

	[Fact]
	public void TooFewResourcesOpenTheQuickShopAndSendNothing()
	{
		// Food in the shipped resource reply drops from 50000 to 500, so the barracks can no
		// longer be paid for.
		Reply("13110", File.ReadAllText(Path.Combine(Replies, "13110.json")).Replace("\"food\":50000", "\"food\":500"));
		Start();
		Tap("ground");
		Engine.RunFor(1);
		Tap("btnBuild", "btnBuild");
		// A fixed number of frames is used rather than a wait, because the expected result is that
		// nothing is ever sent.
		Engine.RunFrames(10);
		Assert.True(Window(QuickWindow.ID));
		Assert.Empty(Sent(13036));
	}

	[Fact]
	public void AnUnmetRequirementShowsTheNoteAndGotoReachesTheBuildingItNames()
	{
		// Lowers the building with type_id 1 from level 5 to 2, so the walls' "Castle level 5"
		// requirement is not met.
		Reply("13001", File.ReadAllText(Path.Combine(Replies, "13001.json")).Replace("\"type_id\":1,\"level\":5", "\"type_id\":1,\"level\":2"));
		Start();
		Tap("walls", "ico_upgrade");
		string screen = session.Execute("screen");
		Assert.Contains("lblNote \"Needs Castle level 5\"", screen);
		Assert.Contains("btnGoTo [button]", screen);
		// When a requirement is unmet, the note and the goto button appear in place of the build
		// button.
		Assert.DoesNotContain("btnBuild", screen);
		Tap("btnGoTo");
		Assert.False(Window("buildingDetail"));
		// Goto closes the detail and opens the menu on slot 0, the castle's slot.
		Assert.Same(Slot(0), Menu.target);
	}

	[Fact]
	public void AMaxLevelBuildingShowsTheNoteAndNoArrowAndItsBuildSendsNothing()
	{
		// Raises the walls entry (type_id 2) from level 4 to 5. Per the test name, that makes it
		// the highest level.
		Reply("13001", File.ReadAllText(Path.Combine(Replies, "13001.json")).Replace("\"type_id\":2,\"level\":4", "\"type_id\":2,\"level\":5"));
		Start();
		// At the top level the arrow child is never created, so Find returns null rather than an
		// inactive object.
		Assert.Null(Slot(1).Building.transform.Find("upgradeArrow"));
		Tap("walls", "ico_upgrade");
		string screen = session.Execute("screen");
		Assert.Contains("lblNote \"Highest level reached\"", screen);
		Assert.DoesNotContain("labelbusy", screen);
		// Tap is called directly here, not through the Tap helper, because a refused tap must
		// return the "no active" text instead of an empty string.
		Assert.StartsWith("no active", session.Execute("tap btnBuild"));
		Engine.RunFrames(10);
		Assert.Empty(Sent(13037));
		// errors is checked to confirm that tapping the inactive button logged nothing.
		Assert.Empty(errors);
	}

	[Fact]
	public void TheQuestLabelsGotoShowsTheCastleAndItsMenu()
	{
		Start();
		// The shipped quest is done: its claim brings the castle's next one.
		Tap("transQuestTitle");
		// The claim's reply replaces the quest label with the castle's next quest, shown here as
		// level 7.
		Assert.True(Engine.RunUntil(() => MainGame.Instance.chrome.leftLayout.lblQuest.text == "Upgrade Castle to level 7", 30));
		Tap("transQuestTitle");
		Assert.Same(Slot(0), Menu.target);
		// Goto centres the city camera horizontally on the castle slot; only x is compared.
		Assert.Equal(Slot(0).transform.position.x, MainGame.Instance.city.cityCamera.transform.position.x);
		Assert.Contains("ico_upgrade", Menu.itemVO.menuList.Select(i => i.spriteName));
	}

	[Fact]
	public void TheBuildersBarsSpeedUpAShortJobAndOfferTheSecondBuilder()
	{
		long end = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		// Rewrites the first idle job entry into a running one that ends 100 seconds from now,
		// with its worker entry on slot 1. This gives the free builder a short job to speed up.
		Reply("13001", File.ReadAllText(Path.Combine(Replies, "13001.json"))
			.Replace("\"status\":0,\"start_time\":0,\"end_time\":0}", "\"status\":1,\"start_time\":0,\"end_time\":" + (end + 100) + ",\"buildingWorker\":{\"b_type\":2,\"slot\":1}}"));
		Start();
		Assert.NotEqual("Idle", FreeBuilder);
		// With the builder busy, destroying goes through the quick shop, which sends nothing itself.
		Tap("farm", "ico_building_info", "lblDestory", "btnOk");
		Assert.True(Window(QuickWindow.ID));
		// Count the destroy requests before anything else happens; the tap below then sends the
		// speed-up for the running job.
		Assert.Empty(Sent(13040));
		Tap("freeBuildingWorker");
		// Job 501 is the job the rewritten reply made busy.
		Assert.True(Engine.RunUntil(() => Sent(17561).Length == 1 && FreeBuilder == "Idle", 30));
		Assert.Equal(501, (int)Sent(17561)[0]["body"]["job_id"]);
		Tap("payBuildingWorker");
		// The paid builder's button opens the quick shop, whose screen lists get-and-use items.
		Assert.True(Window(QuickWindow.ID));
		Assert.Contains("getanduse_item_content", session.Execute("screen"));
	}

	[Fact]
	public void DestroyAsksThenSendsAndItsJobEndsWithGroundOnTheSlot()
	{
		Start();
		Tap("farm", "ico_building_info", "lblDestory");
		// Destroy asks first: nothing is sent until btnOk confirms.
		Assert.Empty(Sent(13040));
		Tap("btnOk");
		Assert.True(Engine.RunUntil(() => Sent(13040).Length == 1 && FreeBuilder != "Idle", 30));
		Assert.Equal(3, (int)Sent(13040)[0]["body"]["building_id"]);
		Assert.False(Window("buildingInfo"));
		// The longer limit allows the destroy job to run to its end. After that, slot 100 turns
		// back to ground and the builder goes idle.
		Assert.True(Engine.RunUntil(() => Slot(100).isGround && FreeBuilder == "Idle", 300));
	}

	[Fact]
	public void TheEmbassysSendBackAsksThenSends13034AndTheRowGoes()
	{
		Start();
		Tap("embassy", "ico_reinforce");
		// The embassy list is filled by a reply, so the test waits for the "Friend" row before
		// tapping its recall button.
		Assert.True(Engine.RunUntil(() => session.Execute("screen").Contains("lblName \"Friend\""), 30));
		Tap("recallBtn");
		Assert.Empty(Sent(13034));
		Tap("btnOk");
		// The recall is sent only after btnOk. Once it is answered, the "Ally" row is gone from
		// the screen.
		Assert.True(Engine.RunUntil(() => Sent(13034).Length == 1 && !session.Execute("screen").Contains("lblName \"Ally\""), 30));
		Assert.Equal(801, (int)Sent(13034)[0]["body"]["jw_id"]);

		// The reinforce push asks for the list again.
		session.Server.Push(14001, "{\"type\":1,\"id\":\"2\",\"args\":{}}");
		// Two 13033 requests: one from opening the list and one caused by the push.
		Assert.True(Engine.RunUntil(() => Sent(13033).Length == 2, 30));
	}

	[Fact]
	public void TheEmbassysRefreshedListKeepsAClosedEntrysBackgroundClosed()
	{
		Start();
		Tap("embassy", "ico_reinforce");
		Assert.True(Engine.RunUntil(() => session.Execute("screen").Contains("lblName \"Friend\""), 30));
		EmbassyViewItem[] items = UnityEngine.Object.FindObjectsOfType<EmbassyViewItem>();
		// Heights are recorded before the refresh. Comparing them afterwards shows that a
		// collapsed entry keeps its closed background.
		int[] heights = items.Select(i => i.gridBG.height).ToArray();
		session.Server.Push(14001, "{\"type\":1,\"id\":\"2\",\"args\":{}}");
		Assert.True(Engine.RunUntil(() => Sent(13033).Length == 2, 30));
		// One more second lets the refreshed list lay out its rows before the heights are read
		// again.
		Engine.RunFor(1);
		Assert.Equal(heights, items.Select(i => i.gridBG.height));
	}
}
