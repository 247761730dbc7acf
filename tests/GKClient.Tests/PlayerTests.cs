/*
 * Tests the player's jobs after a full game start from GameStart, driving the UI through the
 * session and reading the requests through Sent. The jobs are the profile, the seven-day reward,
 * the quest claim, the loading bar, the development login, server errors, a dropped link and
 * purchases. Some tests start with a named reply folder or with false, then wait themselves for
 * the main game. Dispose resets the test ids, the saved and current language and the debug
 * variable, which outlive a session.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using SELSAVIO.I18N;
using UnityEngine;
using Xunit;

// The player's jobs from the host's start: the profile, the seven-day reward, the quest claim, the
// loading bar, the development login, the server's errors and its dropped link, and billing. The
// test's own replies answer first, then a shipped folder's, then the shipped ones.
public class PlayerTests : GameStart
{
	/// <summary>
	/// Besides the base cleanup, these values would otherwise carry a login, a language or the
	/// debug login into the next test.
	/// </summary>
	public override void Dispose()
	{
		base.Dispose();
		Settings.testUserId = Settings.testMobileId = null;
		PlayerPrefs.DeleteKey("lan");
		LanguageManager.currentLanguage = LanguageConstants.en;
		Environment.SetEnvironmentVariable("GK_DEBUG_BUILD", null);
	}

	/// <summary>
	/// The body of the last request sent for a command.
	/// </summary>
	JToken Body(int cmd) { return Sent(cmd).Last()["body"]; }

	/// <summary>
	/// Whether the current screen text contains the given text.
	/// </summary>
	bool Shows(string text) { return session.Execute("screen").Contains(text); }

	static Chrome Chrome { get { return MainGame.Instance.chrome; } }

	[Fact]
	public void TheAvatarOpensTheProfileWhosePickerChangesTheAvatarEverywhere()
	{
		Start();
		session.Execute("tap avatar");
		Assert.True(Shows("Avatar_Level \"Lv 5\""));
		session.Execute("tap Avatar_changeavatar_btn");
		// Picking avatar 2 and OK sends 13102 with the avatar and 300 item_gold. The chrome icon
		// and the profile texture then both show avatar 2.
		session.Execute("tap 2");
		session.Execute("tap okButton");
		Assert.True(Engine.RunUntil(() => Chrome.avatar.avatarIco.mainTexture.name == "hero_ico_2", 30));
		Assert.Equal(2, (int)Body(13102)["avatar"]);
		Assert.Equal(300, (int)Body(13102)["item_gold"]);
		Assert.True(Shows("Avatar_avatar [texture hero_avatar_2]"));
		// A picker's row shows the avatar it is given, not the player's.
		PlayerAvatarItem row = new GameObject("row").AddComponent<PlayerAvatarItem>();
		row.initData(new PlayerAvatarVO { avatar = 3 });
		Assert.True(Engine.RunUntil(() => row._ico.mainTexture != null, 30));
		Assert.Equal("hero_avatar_3", row._ico.mainTexture.name);
	}

	[Fact]
	public void ASilencedPlayerBuyingTheRenameCardSendsNoRename()
	{
		// Muted, and owning no rename card.
		Reply("13206", "{\"items\":{}}");
		// The player reply gets a mute end time in place of 0, and the items reply lists no items,
		// so there is no rename card.
		Reply("13110", File.ReadAllText(Path.Combine(Replies, "13110.json")).Replace("\"forbid_chat_endtime\":0", "\"forbid_chat_endtime\":\"now+3600\""));
		Start();
		// Opens the rename window for item 40101 directly, with a callback that does nothing.
		QuickWindow.instance.Show("player_changename_content", new GetAndUseItemData(new[] { 40101 }, null, "", null, null, null, true), () => { });
		session.Execute("type input Blaze");
		session.Execute("tap btnGetUse");
		// The muted message shows, and a second later no 13101 request has been sent.
		Assert.True(Engine.RunUntil(() => Shows("\"You are muted until"), 30));
		session.Execute("wait 1");
		Assert.Empty(Sent(13101));
	}

	[Fact]
	public void TheDaysRewardWindowOpensAndItsClaimBringsTheReward()
	{
		// Starts with the seven-day folder and false, then waits here for both the main game and
		// the reward window.
		Start("seven-day", false);
		Assert.True(Engine.RunUntil(() => MainGame.Instance != null && GKFrameManager.Instance.GKFrame.HasWindow("sevendays_login_dialog"), 60));
		session.Execute("tap btnClaim");
		// The claim sends index 1 and raises the count of item 20301 to 4.
		Assert.True(Engine.RunUntil(() => ItemProxy.Instance.getPlayerItemCount(20301) == 4, 30));
		Assert.Equal(1, (int)Body(13406)["index"]);
	}

	[Fact]
	public void TheDoneQuestsClaimBringsItsGoldAndADoneTimedQuestIsToasted()
	{
		Start();
		session.Execute("tap transQuestTitle");
		// Tapping the quest title claims mission 101: gold becomes 510 and the next quest is
		// shown.
		Assert.True(Engine.RunUntil(() => Chrome.gold.lblGold.text == "510", 30));
		Assert.Equal(101, (int)Body(13301)["mission_id"]);
		Assert.Equal("Upgrade Castle to level 7", Chrome.leftLayout.lblQuest.text);
		// A timed quest is done.
		session.Server.Push(14004, "{\"type\":" + (int)TaskType.USER + ",\"task\":{\"status\":1,\"pos\":0},\"gds\":{\"type\":1,\"limit_help\":0}}");
		Assert.True(Engine.RunUntil(() => Shows("\"Base quest completed\""), 30));
		Assert.True(TaskProxy.Instance.getPlayerPersonalTasks().Single().isTaskCompleted());
	}

	[Fact]
	public void TheLoadingBarIsFullWhenTheChainEndsAndOnlyThenTheGameShows()
	{
		Start(null, false);
		UISlider slider = StartUp.instance.progressBar.slider;
		// The bar is below full until InitDone is set, and exactly 1 then. StartUp goes away only
		// once MainGame exists.
		Assert.True(slider.value < 1f);
		Assert.True(Engine.RunUntil(() => Settings.InitDone, 60));
		Assert.Equal(1f, slider.value);
		Assert.True(Engine.RunUntil(() => MainGame.Instance != null && StartUp.instance == null, 30));
	}

	[Fact]
	public void DevLoginsTestAccountLogsInAndItsLanguageIsKeptForTheNextStart()
	{
		// The debug variable makes the start show the development login.
		Environment.SetEnvironmentVariable("GK_DEBUG_BUILD", "1");
		Start(null, false);
		session.Execute("type lblName dev-7");
		session.Execute("type lblUser 42");
		// Arabic is chosen in the login's language list.
		StartUp.instance.devLogin.popLan.value = LanguageManager.GetEscapeLang("ar");
		session.Execute("tap btnLogin");
		Assert.True(Engine.RunUntil(() => Sent(13110).Length == 1, 30));
		Assert.Equal(42, (int)Body(13110)["user_id"]);
		Assert.Equal("dev-7", (string)Body(13110)["mobile_id"]);
		// A second start after the language is reset to English comes up in Arabic, so the choice
		// was saved; Dispose deletes the "lan" pref afterwards.
		session.Dispose();
		Environment.SetEnvironmentVariable("GK_DEBUG_BUILD", null);
		LanguageManager.currentLanguage = LanguageConstants.en;
		Start();
		Assert.Equal(LanguageConstants.ar, LanguageManager.currentLanguage);
		Assert.Equal("القلعة", I18n.T("building.castle.name"));
	}

	[Fact]
	public void AnotherLoginsErrorShowsItsAlert()
	{
		// The main scene's seven-day request is refused.
		Reply("13405", "{\"error\":{\"error_no\":11004,\"error_msg\":\"\",\"error_type\":0}}");
		Start();
		Assert.True(Engine.RunUntil(() => Shows("lblContent \"Your account has logged in on another device.\""), 30));
	}

	[Fact]
	public void MaintenanceAtTheLoginShowsTheMaintenanceAlert()
	{
		Start("maintenance", false);
		Alert alert = StartUp.instance.alert;
		Assert.True(Engine.RunUntil(() => alert.gameObject.activeSelf, 30));
		Assert.Equal("The server is under maintenance.", alert.lblContent.text);
		// The server refuses the loading chain's first request too: the alert stays.
		session.Execute("wait 2");
		Assert.True(alert.gameObject.activeSelf);
		Assert.False(Settings.InitDone);
	}

	[Fact]
	public void ADroppedLinkComesBackAndTheGameLogsInAndReconnects()
	{
		Start();
		// The shipped 13110 reply is copied as the 13111 reply so the reconnect is answered. After
		// the drop, 13110 is sent a second time along with one 13111.
		File.Copy(Path.Combine(Replies, "13110.json"), Path.Combine(folder, "13111.json"));
		session.Server.DropClients();
		Assert.True(Engine.RunUntil(() => Sent(13111).Length == 1, 30));
		Assert.Equal(2, Sent(13110).Length);
	}

	[Fact]
	public void APurchaseIsAnsweredUnpaidUnlessTheTestPaysIt()
	{
		Start();
		const string product = "com.elvaza.rok.0.99";
		Assert.True(Soomla.Store.GK.SoomlaManager.Instance.initialized);
		PaymentProxy.Instance.BuyProductID(product, 1, null);
		// An unpaid answer sends no 13602, stores no iap id and leaves gold at 500.
		Engine.RunFrames(3);
		Assert.Empty(Sent(13602));
		Assert.Equal(0, PaymentProxy.Instance.getIapIDFromPlayerPrefs(product));
		Assert.Equal("500", Chrome.gold.lblGold.text);

		// Only the next purchase is answered as paid. It sends 13602 with this order id, raises
		// gold to 1,500 and opens the reward window.
		Soomla.Store.StoreInventory.AnswerNextPurchasePaid("order-1", "token-1");
		PaymentProxy.Instance.BuyProductID(product, 1, null);
		Assert.True(Engine.RunUntil(() => Chrome.gold.lblGold.text == "1,500", 30));
		Assert.Equal("order-1", (string)Body(13602)["order_id"]);
		Assert.True(GKFrameManager.Instance.GKFrame.HasWindow("iaprewardview_dialog"));
	}
}
