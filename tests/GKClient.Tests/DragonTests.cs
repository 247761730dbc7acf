/*
 * Exercises the dragon's windows through the host session. Requests are checked by command and
 * action, mostly 13409 with actions from 2 to 14, along with the items and labels their replies
 * change. When a test needs another dragon state, it rewrites the shipped reply text with
 * ReplyChanged before Start. The helpers split the work: Tap taps, waits a second and returns the
 * screen; One waits for a request and insists it is unique; Shows waits for a text and names it
 * when the wait fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The dragon from the host's start: its dialog, travel, property pages, the city's egg and chest
// and the seven-day gift, with the shipped replies and the test's own answering first.
public class DragonTests : GameStart
{
	/// <summary>
	/// Start ends once the dragon state is known: either the dragon is not open, or the gift data
	/// has arrived.
	/// </summary>
	void Start() { Start(until: () => DragonProxy.Instance.Dragon.IsNotOpen || DragonProxy.Instance.DragonGift != null); }

	// The shipped reply of that file with texts replaced (from, to, from, to...).
	void ReplyChanged(string file, params string[] pairs)
	{
		string body = File.ReadAllText(Path.Combine(Replies, file + ".json"));
		// Pairs are applied in order, each to the result of the previous replacement, so a later
		// pair can match text an earlier pair inserted.
		for (int i = 0; i < pairs.Length; i += 2) body = body.Replace(pairs[i], pairs[i + 1]);
		Reply(file, body);
	}

	// The one request of that command and action, once the server has it.
	JObject One(int cmd, int action)
	{
		// Waits for at least one request, then Single fails if more than one was sent. Calling One
		// twice reads the same request.
		Assert.True(Engine.RunUntil(() => Sent(cmd, action).Length > 0, 30));
		return (JObject)Sent(cmd, action).Single()["body"];
	}

	/// <summary>
	/// The text doubles as the assertion message, so a failed wait says which text never appeared.
	/// </summary>
	void Shows(string text) { Assert.True(Engine.RunUntil(() => session.Execute("screen").Contains(text), 30), text); }

	/// <summary>
	/// The one-second wait lets a window open or update before the screen is read, which is why
	/// this Tap returns the screen.
	/// </summary>
	string Tap(string name) { session.Execute("tap " + name); session.Execute("wait 1"); return session.Execute("screen"); }

	static bool Open(string window) { return GKFrameManager.Instance.GKFrame.HasWindow(window); }

	void OpenDialog()
	{
		Tap("dragon");
		Assert.True(Open("dragon_dialog"));
	}

	[Fact]
	public void TalkFeedAndRenameSendTheirActionAndShowTheReply()
	{
		Start();
		OpenDialog();
		Tap("btnTalkTime");
		One(13409, 4);
		// Talking sends action 4, and its button then shows as disabled.
		Shows("btnTalkTime [button disabled]");

		string feed = Tap("btnFeed");
		// Feeding lists four food items, and the first of them is the one used by btnGetUse.
		foreach (int id in new[] { 41301, 41302, 41303, 41304 }) Assert.Contains("ico [texture item_" + id + "]", feed);
		Tap("btnGetUse");
		Assert.Equal(41301, (int)One(13409, 6)["item_type"]);
		// One is called a second time on the same single request, so both fields come from one
		// message.
		Assert.Equal(50, (int)One(13409, 6)["item_gold"]);

		session.Execute("tap btnEditName");
		session.Execute("type input ab");
		// A two-letter name is refused before anything is sent, and the rule text appears in the
		// alert.
		Assert.Contains("lblContent \"A name has 3 to 16 letters.\"", Tap("btnGetUse"));
		Assert.Empty(Sent(13409, 8));
		// btnOk dismisses the alert so the name can be typed again.
		Tap("btnOk");
		session.Execute("type input Blaze");
		session.Execute("tap btnGetUse");
		Assert.True(Engine.RunUntil(() => DragonProxy.Instance.Dragon.name == "Blaze", 30));
		Assert.Equal("Blaze", (string)Sent(13409, 8).Single()["body"]["dragon_name"]);
		Assert.Contains("lblDragonName \"Blaze\"", session.Execute("screen"));
	}

	[Fact]
	public void TheServersFullAffectionShowsAndKeepsStrokeAndTalkEnabledDuringTheirCooldowns()
	{
		// Sets the affection to 100 and ends both cooldowns 600 seconds after now.
		ReplyChanged("13408", "\"friendship\":0", "\"friendship\":100", "\"touch_cd_end_time\":0", "\"touch_cd_end_time\":\"now+600\"", "\"talk_cd_end_time\":0", "\"talk_cd_end_time\":\"now+600\"");
		Start();
		string dialog = Tap("dragon");
		Assert.Contains("lblLoveValue \"100/100\"", dialog);
		Assert.Contains("btnStroke [button]", dialog);
		// The buttons stay enabled despite the running cooldowns.
		Assert.Contains("btnTalkTime [button]", dialog);
	}

	[Fact]
	public void TravelStartsFinishesEarlyAfterTheConfirmAndItsRewardIsAdded()
	{
		Start();
		OpenDialog();
		Tap("btnTraval");
		Tap("btnConfirm");
		One(13409, 2);
		Shows("lblBtn \"Finish now\"");
		// During travel the confirm button reads "Finish now" and asks first: no action 3 is sent
		// until btnOk.
		Tap("btnConfirm");
		Assert.Empty(Sent(13409, 3));
		Tap("btnOk");
		One(13409, 3);
		Shows("lblBtn \"Confirm\"");
		// Once the trip is over, Confirm collects the reward, which brings item 20601 to 2 and
		// 20701 to 1.
		Tap("btnConfirm");
		Assert.True(Engine.RunUntil(() => ItemProxy.Instance.getPlayerItemCount(20601) == 2, 30));
		Assert.Equal(1, ItemProxy.Instance.getPlayerItemCount(20701));
		Assert.False(Open("dragon_traval_dialog"));
	}

	[Fact]
	public void ThePropertyWindowOpensOnThePageItsTypeNames()
	{
		// Adds items 20601 and 20702 next to 20301 in the item reply, so the upgrade page later
		// has 20601 to use.
		ReplyChanged("13206", "\"20301\":3", "\"20301\":3,\"20601\":1,\"20702\":2");
		Start();
		OpenDialog();
		Tap("btnSkill");
		DragonPropView view = UnityEngine.Object.FindObjectsOfType<DragonPropView>().Single();
		Assert.True(view.skillGrid.gameObject.activeSelf);
		// The skill page is tab 1 and the talent page tab 2, as checked further down.
		Assert.Equal(1, view.tabPage.tab.currentId);
		Assert.Contains("skill101 \"Hard scales\"", session.Execute("screen"));
		Tap("skill100");
		Assert.Contains("lblEffectFromValue \"5%\"", session.Execute("screen"));
		Tap("btnUpgrade");
		Assert.Equal(100, (int)One(13409, 14)["skill_id"]);
		// After the upgrade reply, skill 100's effect reads 10% where it read 5% before.
		Shows("lblEffectFromValue \"10%\"");

		GKFrameManager.Instance.Hide("dragon_dialog");
		// Two frames let the hidden dialog go away before it is opened again.
		Engine.RunFrames(2);
		OpenDialog();
		Tap("btnTalent");
		Assert.Contains("dragonTalentViewPrefab(Clone)", session.Execute("screen"));
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<DragonPropView>().Single().tabPage.tab.currentId);

		GKFrameManager.Instance.Hide("dragon_dialog");
		Engine.RunFrames(2);
		OpenDialog();
		// The experience starts at 150 of 400.
		Assert.Contains("lblCurrentXP \"150/400\"", Tap("btnUpgrade"));
		Assert.Contains("ico [texture item_20603]", Tap("btnAddXP"));
		Tap("btnUse");
		// The reply's level 4 while the window is open: the level-up window shows.
		Assert.True(Engine.RunUntil(() => Open("dragon_upgrade_success_dialog"), 30));
		Assert.Equal(20601, (int)One(13409, 9)["item_type"]);
	}

	[Fact]
	public void ASoulStoneUsedOnTheDragonSendsAction10()
	{
		Start();
		// Uses the soul stone through ItemProxy directly, with no window involved, and checks only
		// the request it sends.
		ItemProxy.Instance.useItem(ItemProxy.ID_DRAGON_SOUL_STONE, 1, DragonProxy.Instance.Dragon);
		Assert.Equal(20701, (int)One(13409, 10)["item_type"]);
	}

	[Fact]
	public void TappingTheCitysHatchedEggOpensItAndTheDragonAppears()
	{
		// State 2 becomes 1, which gives an egg that is ready to open.
		ReplyChanged("13408", "\"state\":2", "\"state\":1");
		Start();
		// Before the egg is opened, the dragon's point in the city is hidden.
		Assert.False(MainGame.Instance.city.dragonPoint.activeSelf);
		Tap("egg");
		One(13409, 7);
		Assert.True(Engine.RunUntil(() => MainGame.Instance.city.dragonPoint.activeSelf, 30));
		// Four seconds let the dragon appear fully before it is tapped.
		Engine.RunFor(4);
		Tap("dragon");
		Assert.True(Open("dragon_dialog"));
	}

	[Fact]
	public void AnEggStillHatchingOpensTheDialogWithNoStrokeWhoseCallButtonOpensTheGift()
	{
		// An end time far in the future keeps the egg hatching, so tapping it opens the dialog
		// without sending action 7.
		ReplyChanged("13408", "\"state\":2", "\"state\":1", "\"job_end_time\":0", "\"job_end_time\":2000000000");
		Start();
		Tap("egg");
		Assert.Empty(Sent(13409, 7));
		string dialog = session.Execute("screen");
		Assert.Contains("lblCountDown \"Hatching: ", dialog);
		Assert.DoesNotContain("btnStroke", dialog);
		Tap("btnCallDragon");
		Assert.True(Open("dragon_sevendays_login_dialog"));
	}

	[Fact]
	public void ANotOpenDragonsEggShowsTheCityTheDragonsSpot()
	{
		// State 0 is the not-open dragon. Tapping its egg only moves the camera and sends nothing
		// on 13409.
		ReplyChanged("13408", "\"state\":2", "\"state\":0");
		Start();
		Tap("egg");
		Vector3 spot = MainGame.Instance.city.dragonPoint.transform.position;
		Assert.Equal(spot.x, MainGame.Instance.city.cityCamera.transform.position.x);
		Assert.Empty(Sent(13409));
	}

	[Fact]
	public void AGiftClaimSends13411HidesItsIndicatorAndGivesTheRewards()
	{
		Start();
		Tap("chest");
		Shows("lblRewards \"Dragon food x2\\nDragon treat x2\"");
		// The gift fetches are counted before the claim, so the check at the end can expect
		// exactly one more.
		int fetched = Sent(13410).Length;
		// Tapped without the helper's wait, so the view is found before the claim is answered.
		session.Execute("tap btnClaim");
		DragonSevenDaysLoginView view = UnityEngine.Object.FindObjectsOfType<DragonSevenDaysLoginView>().Single();
		Assert.True(Engine.RunUntil(() => ItemProxy.Instance.getPlayerItemCount(41301) == 2, 30));
		Engine.RunFrames(2);
		// Once the reply has arrived, the busy indicator is removed from the claim button.
		Assert.Null(view.btnClaim.transform.Find("NetIndicator"));
		Assert.Equal(1, (int)Sent(13411).Single()["body"]["index"]);
		Assert.True(Engine.RunUntil(() => Sent(13410).Length == fetched + 1, 30));
	}

	[Fact]
	public void AGiftBuyAsksTheStoreForTheRepliesProductAndIsAnsweredUnpaid()
	{
		Start();
		// IAP is set up first so that the buy starts a store purchase.
		GKPlatform.Instance.InitIAPForLogic();
		List<string> started = new List<string>();
		// Records the product id of each purchase the store starts.
		Action<Soomla.Store.PurchasableVirtualItem> log = item => started.Add(((Soomla.Store.PurchaseWithMarket)item.PurchaseType).MarketItem.ProductId);
		Soomla.Store.StoreEvents.OnMarketPurchaseStarted += log;
		// StoreEvents is static, so the handler is removed in finally and cannot leak into other
		// tests.
		try
		{
			Tap("chest");
			Shows("lblRewards \"Dragon food x2");
			// Selecting the second cell disables claim and leaves only the buy.
			Assert.Contains("btnClaim [button disabled]", Tap("cells1"));
			Tap("btnBuy");
		}
		finally { Soomla.Store.StoreEvents.OnMarketPurchaseStarted -= log; }
		Assert.Equal(new[] { "com.elvaza.rok.4.99" }, started);
		// No saved IAP id exists for the product, and no claim was sent, so the buy stays unpaid.
		Assert.Equal(0, PaymentProxy.Instance.getIapIDFromPlayerPrefs("com.elvaza.rok.4.99"));
		Assert.Empty(Sent(13411));
	}
}
