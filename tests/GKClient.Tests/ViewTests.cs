/*
 * Plays the dialogs in a game started by GameStart from the "dragon-travelling" setup. Taps go
 * through session.Execute, and Reply registers a reply before Start. The checks read the sent
 * requests, the "screen" dump and the errors list.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The prefabs' joins (view files) from the host's start, with the dragon away travelling and the
// test's own replies answering first.
public class ViewTests : GameStart
{
	/// <summary>
	/// Every test calls this, and any Reply must come before it.
	/// </summary>
	void Start()
	{
		Start("dragon-travelling");
	}

	[Fact]
	public void TheDialogsStrokeButtonSendsItsActionAndShowsTheCooldown()
	{
		Start();
		session.Execute("tap btnDragonTraval");
		session.Execute("tap btnStroke");
		Assert.True(Engine.RunUntil(() => Sent(13409, 1).Length > 0, 30));
		// Waits for the cooldown label to show a time in HH:MM:SS form.
		Assert.True(Engine.RunUntil(() => Regex.IsMatch(session.Execute("screen"), "lblStokeTime \"\\d\\d:\\d\\d:\\d\\d\""), 30));
	}

	[Fact]
	public void AnErrorReplyTakesTheCodesServerErrorAlert()
	{
		Reply("13409-1", "{\"error\":{\"error_no\":777,\"error_msg\":\"no such key\",\"error_type\":0}}");
		Start();
		session.Execute("tap btnDragonTraval");
		session.Execute("tap btnStroke");
		// Code 777 from the reply shows up as the alert text "Server error 777.", not as the
		// reply's own error_msg.
		Assert.True(Engine.RunUntil(() => session.Execute("screen").Contains("lblContent \"Server error 777.\""), 30));
	}

	[Fact]
	public void TheSevenDayWindowFillsItsSevenCells()
	{
		// Seven item entries are built, one per cell of the window.
		Reply("13405", "{\"can_cliam\":1,\"day\":1,\"list\":[" + string.Join(",", new[] { 20301, 20311, 20601, 20701, 20702, 40101, 41301 }
			.Select(id => "{\"type\":2,\"item_id\":" + id + ",\"item_count\":1,\"tag\":0}")) + "]}");
		Start();
		Assert.True(Engine.RunUntil(() => GKFrameManager.Instance.GKFrame.HasWindow("sevendays_login_dialog"), 30));
		string screen = session.Execute("screen");
		foreach (int id in new[] { 20301, 20311, 20601, 20701, 20702, 40101, 41301 }) Assert.Contains("ico [texture item_" + id + "]", screen);
		Assert.Empty(errors);
	}

	[Fact]
	public void ACopiedTalentItemCallsItsOwnViewsHandler()
	{
		Start();
		GKFrameManager.Instance.Show("playerbuffdialog", "dragon_talent_content");
		// Two frames let the window build its copied talent items before they are searched for.
		Engine.RunFrames(2);
		var items = UnityEngine.Object.FindObjectsOfType<DragonTalentViewItem>();
		Assert.NotEmpty(items);
		// Clicking the first copy must reach that copy's own handler, shown by a request matched
		// by Sent(13409, 12).
		UICamera.Notify(items.First().btnUse.gameObject, "OnClick", null);
		Assert.True(Engine.RunUntil(() => Sent(13409, 12).Length > 0, 30));
		Assert.Empty(errors);
	}
}
