/*
 * Checks the HUD over the main scene: labels drawn from the shipped replies, buttons that open
 * windows or switch scene state, resource and quest changes fed straight into the proxies, and
 * server pushes under 14001. The constructor rewrites the dragon reply before Start, sending the
 * dragon away on a long job, which the travel button test relies on.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GKServer;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

// The HUD over the main scene, from the host's start with the shipped replies (the dragon away
// travelling).
public class HudTests : GameStart
{
	public HudTests()
	{
		// State 2 becomes 3, and the job's end is set far in the future, so the dragon stays away
		// for the whole test.
		Reply("13408", File.ReadAllText(Path.Combine(Replies, "13408.json")).Replace("\"state\":2", "\"state\":3").Replace("\"job_end_time\":0", "\"job_end_time\":2000000000"));
		// Until the main scene's last timed request (the dragon) is answered.
		Start(until: () => Quest.text != "");
	}

	static Chrome Chrome { get { return MainGame.Instance.chrome; } }
	static UILabel Quest { get { return MainGame.Instance.chrome.leftLayout.lblQuest; } }

	[Fact]
	public void HudShowsThePlayerAndItsButtonsOpenTheirWindowsSendAndSwitch()
	{
		string screen = session.Execute("screen");
		// "50 K" is the 50000 food of the shipped reply, shortened.
		foreach (string shown in new[] { "avatarIco [texture hero_ico_1]", "lblLevel \"5\"", "lblVIP \"VIP 1\"", "lblGold \"500\"",
			"lblPower \"12,000\"", "lblFood \"50 K\"", "lblQuest \"Upgrade Castle to level 6\"", "lblTime \"Idle\"" })
			Assert.Contains(shown, screen);
		Assert.Contains("btnDragonTraval [button]", screen);

		session.Execute("tap btnTask");
		Assert.True(GKFrameManager.Instance.GKFrame.HasWindow("taskview_dialog"));
		// Counts 13604 requests before the KVK tap, which must add exactly one.
		int lists = Sent(13604).Length;
		session.Execute("tap btnKVK");
		Assert.True(Engine.RunUntil(() => Sent(13604).Length == lists + 1, 60));

		// The travelling dragon's button opens the dragon's window, whose mediator goes with it.
		session.Execute("tap btnCity");
		// Tapping btnCity puts the game in MAP state, and btnMap below returns it to CITY.
		Assert.Equal(SceneState.MAP, MainGame.state);
		session.Execute("tap btnDragonTraval");
		Assert.NotNull(Facade.Instance.RetrieveMediator(DragonDialogViewMediator.NAME));
		Assert.Contains("Ember", session.Execute("screen"));
		GKFrameManager.Instance.Hide("dragon_dialog");
		Engine.RunFrames(1);
		// One frame after the hide, the dialog's mediator has been removed.
		Assert.Null(Facade.Instance.RetrieveMediator(DragonDialogViewMediator.NAME));
		session.Execute("tap btnMap");
		Assert.Equal(SceneState.CITY, MainGame.state);
	}

	[Fact]
	public void ResourcesFollowTheirChangeAndAFinishedQuestIsClaimedOnceAtATime()
	{
		// 123456 food is shown as "123 K". Gold 750 against the 500 shown before gives "+250".
		PlayerProxy.Instance.SeedResource(new ApiResourceVO { food = 123456, wood = 40000, gold = 750 });
		Assert.Equal("123 K", Chrome.resource.lblFood.text);
		Assert.Equal("750", Chrome.gold.lblGold.text);
		Assert.Equal("+250", Chrome.gold.lblDiff.text);

		TaskGDS gds = new TaskGDS { mission_id = 101, mission_type = 1, type_target = 1, count = 6, classification = 1, reward_food = 500, reward_gold = 10 };
		TaskProxy.Instance.updatePlayerTasks(new List<ApiTaskVO> { new ApiTaskVO { type = 1, status = 1, current_gds = gds } });
		UIButton title = Chrome.leftLayout.transQuestTitle.GetComponent<UIButton>();
		// The second click arrives while the claim is pending and the title is disabled, so only
		// one 13301 is sent.
		UICamera.Notify(title.gameObject, "OnClick", null);
		UICamera.Notify(title.gameObject, "OnClick", null);
		Assert.False(title.isEnabled);
		// Once the claim is answered, the title comes back.
		Assert.True(Engine.RunUntil(() => title.isEnabled, 60));
		Assert.Single(Sent(13301));
		Assert.Equal(101, (int)Sent(13301).Single()["body"]["mission_id"]);
	}

	[Fact]
	public void ServerNoticesReachTheirProxyAndTheToaster()
	{
		// Push type 1 makes the client request the help list. Type 3 carries a text key that
		// appears in the toaster.
		session.Server.Push(14001, "{\"type\":1,\"id\":\"1\",\"args\":{}}");
		Assert.True(Engine.RunUntil(() => Sent(AllianceHelpProxy.CMD_HELP_LIST).Length == 1, 60));
		session.Server.Push(14001, "{\"type\":3,\"id\":\"alert.client.fatalerror\",\"args\":{}}");
		Assert.True(Engine.RunUntil(() => session.Execute("screen").Contains("toaster \"Something went wrong. The game will restart.\""), 60));
	}
}
