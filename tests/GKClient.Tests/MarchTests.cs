/*
 * Drives march flows through the full game start inherited from GameStart. session.Execute runs
 * scripted taps, typing and waits against the UI, and "screen" returns the UI as text. Reply
 * overrides a shipped reply for one command, and Sent lists the requests the server received for a
 * command. Each test starts the game, opens the troop list or taps through the city, then checks
 * both the screen text and the bodies of the requests sent.
 */
using System;
using System.IO;
using System.Linq;
using GKClient;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Marches, from the host's start with the shipped replies under the test's own.
public class MarchTests : GameStart
{
	/// <summary>
	/// Opens the select-troops window for an attack on the camp cell (122, 88), then runs two
	/// frames so the window is built before any tap.
	/// </summary>
	static void OpenTroopList()
	{
		MapCellVO camp = new MapCellVO { worldx = 122, worldy = 88, localX = 122, localY = 88, kid = 1, obj_type = 11, level = 1 };
		GKFrameManager.Instance.Show("selecttroops", "selecttrooplist", new GKView.MarchVO(MarchSubType.ATTACK, camp), "popbigwindow");
		Engine.RunFrames(2);
	}

	[Fact]
	public void CampsAttackWithTroopsSendsThemToTheCampAndShowsTheMarchsBarAndLine()
	{
		// The scripted steps go to the map, tap the camp and its attack icon, and add an action
		// with an item before the Attack button.
		Start();
		// The camp's Attack, once an action item has filled the action it costs.
		foreach (string line in new[] { "tap btnCity", "wait 1", "tap 122_88", "tap ico_attack", "tap btnAddAction", "tap use", "wait 1", "tap btnAttack" })
			session.Execute(line);
		string screen = session.Execute("screen");
		// The [-] belongs to the label's colour markup. 1,000 of 1,000 troops are selected.
		Assert.Contains("lblTroopNum \"1,000[-]/1,000\"", screen);
		session.Execute("tap btnMarch");
		// The player's peace shield: the march breaks it only once the player agrees.
		Assert.Contains("Marching will break your peace shield. March anyway?", session.Execute("screen"));
		// No 17571 request goes out while the prompt is open; one is sent only after OK.
		Assert.Empty(Sent(17571));
		session.Execute("tap btnOk");
		// The march line for worker 9001 appearing on the map shows the 17571 reply has been
		// applied.
		Assert.True(Engine.RunUntil(() => MainGame.Instance.map.hexLayer.marchLine.marchLineDic.ContainsKey(9001), 60));
		JObject body = (JObject)Sent(17571).Single()["body"];
		Assert.Equal(122, (int)body["x"]);
		Assert.Equal(88, (int)body["y"]);
		Assert.Equal(1, (int)body["type"]);
		Assert.Equal(1, (int)body["do_break_peaceshield"]);
		Assert.Equal(600, (int)body["troops"]["101"]);
		Assert.Equal(100, (int)body["troops"]["301"]);
		Assert.Contains("march_9001", session.Execute("screen"));
		// A tap on its bar: the map follows the march.
		session.Execute("tap march_9001");
		Assert.True(MainGame.Instance.map.hexLayer.isFollowingLine);
		// Its button offers the march speed-up items, bought and used on it.
		UICamera.Notify(Bar(9001).btn.gameObject, "OnClick", null);
		Assert.Contains("lblName \"March speed-up 25%\"", session.Execute("screen"));
		session.Execute("tap btnGetUse");
		// Buying and using the item sends one 13035 request for worker 21, and the troop window
		// has closed by then.
		Assert.True(Engine.RunUntil(() => Sent(13035).Length == 1, 60));
		Assert.Equal(21, (int)Sent(13035)[0]["body"]["jw_id"]);
		Assert.Equal(20101, (int)Sent(13035)[0]["body"]["item_type"]);
		Assert.False(GKFrameManager.Instance.GKFrame.HasWindow("selecttroops"));
	}

	[Fact]
	public void MarchWithNoTroopsSelectedSendsNothingAndSaysSo()
	{
		Start();
		OpenTroopList();
		// Quick select leaves 0 selected, and the March button is disabled, so the tap after it
		// does nothing.
		session.Execute("tap btnQuickSelect");
		string screen = session.Execute("screen");
		Assert.Contains("lblTroopNum \"0[-]/1,000\"", screen);
		Assert.Contains("btnMarch [button disabled]", screen);
		session.Execute("tap btnMarch");
		// What the button runs, should it be pressed: the code's own check.
		TroopList.onMarch();
		session.Execute("tap btnOk");
		Assert.Contains("Select troops to march.", session.Execute("screen"));
		Assert.Empty(Sent(17571));
	}

	[Fact]
	public void MarchWithNoFreeSlotSendsNothingAndSaysSo()
	{
		string city = File.ReadAllText(Path.Combine(Replies, "13001.json"));
		// The city reply's free march worker entry is replaced by a busy one with an end time, so
		// every march slot is taken.
		Reply("13001", city.Replace("\"type\":9,\"status\":0", "\"type\":9,\"sub_type\":6,\"status\":1,\"end_time\":2000000000,\"marchWorker\":{}"));
		Start();
		OpenTroopList();
		session.Execute("tap btnMarch");
		session.Execute("tap btnOk");
		Assert.Contains("All your march slots are in use.", session.Execute("screen"));
		Assert.Empty(Sent(17571));
	}

	// A march the server answers with a worker of that kind, times and id.
	Worker March(int uid, int subType, long start, long end)
	{
		Reply("17571", "{\"worker\":{\"id\":21,\"uid\":" + uid + ",\"type\":9,\"sub_type\":" + subType + ",\"status\":1,\"start_time\":" + start + ",\"end_time\":" + end
			+ ",\"marchWorker\":{\"start_x\":120,\"start_y\":88,\"end_x\":122,\"end_y\":88}}}");
		Start();
		OpenTroopList();
		session.Execute("tap btnMarch");
		session.Execute("tap btnOk");
		Assert.True(Engine.RunUntil(() => CityProxy.Instance.workers.Exists(w => w.uid == uid), 60));
		return CityProxy.Instance.workers.Find(w => w.uid == uid);
	}

	/// <summary>
	/// Finds the worker bar for a uid, or null once the bar is gone.
	/// </summary>
	static WorkerBar Bar(int uid) { return UnityEngine.Object.FindObjectsOfType<WorkerBar>().FirstOrDefault(b => b.worker.uid == uid); }

	/// <summary>
	/// The current time in Unix seconds, the unit of the worker times passed to March.
	/// </summary>
	static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

	[Fact]
	public void GatheringMarchIsRecalledFromItsBarOnceConfirmed()
	{
		// The start's gathering march has reached its cell: its bar goes there, its button recalls it.
		Start();
		// The gathering icon shows once the bar has gone to the march's cell.
		session.Execute("tap march_502");
		Assert.True(Engine.RunUntil(() => session.Execute("screen").Contains("ico_march_gathering"), 60));
		UICamera.Notify(Bar(502).btn.gameObject, "OnClick", null);
		Engine.RunFrames(3);
		Assert.Contains("Call these troops back?", session.Execute("screen"));
		// The recall is only sent after the confirmation's OK.
		Assert.Empty(Sent(13034));
		session.Execute("tap btnOk");
		Assert.True(Engine.RunUntil(() => Sent(13034).Length == 1, 60));
		Assert.Equal(22, (int)Sent(13034)[0]["body"]["jw_id"]);
	}

	[Fact]
	public void MarchWhoseTimeIsUpComesBackThenGoesFromTheBarAndTheMap()
	{
		// The march started 100 s ago and ended 50 s ago, so its time is already up when it
		// arrives. The client turns it to BACK, frees the slot and removes both the bar and the
		// line.
		Worker worker = March(9003, (int)MarchSubType.ATTACK, Now - 100, Now - 50);
		Assert.True(Engine.RunUntil(() => Bar(9003) == null && !MainGame.Instance.map.hexLayer.marchLine.marchLineDic.ContainsKey(9003), 60));
		Assert.Equal((int)MarchSubType.BACK, worker.sub_type);
		Assert.False(worker.isBusy);
		Assert.False(MarchProxy.Instance.MarchWorkerFull());
	}

	[Fact]
	public void PresetIsLoadedThenEditedAndSaved()
	{
		string city = File.ReadAllText(Path.Combine(Replies, "13001.json"));
		// The building with type_id 1 is raised from level 5 to 15 in the city reply.
		Reply("13001", city.Replace("\"type_id\":1,\"level\":5", "\"type_id\":1,\"level\":15"));
		Start();
		OpenTroopList();
		session.Execute("tap mode1");
		Assert.True(Engine.RunUntil(() => session.Execute("screen").Contains("lblTroopNum \"500[-]/1,000\""), 60));
		// Loading preset 1 sends exactly one 13026 request; its troops then total 500.
		Assert.Single(Sent(13026));
		// A count changed in the preset: the march button saves it.
		session.Execute("type input 250");
		string screen = session.Execute("screen");
		Assert.Contains("lblMarch \"Save\"", screen);
		// The total drops from 500 to 450: the edited count was 300 and becomes 250 (500 − 300 +
		// 250). The button then reads Save.
		Assert.Contains("lblTroopNum \"450[-]/1,000\"", screen);
		session.Execute("tap btnMarch");
		Assert.True(Engine.RunUntil(() => Sent(13027).Length == 1, 60));
		JObject body = (JObject)Sent(13027)[0]["body"];
		Assert.Equal(1, (int)body["mode"]);
		Assert.Equal(250, (int)body["troops"]["101"]);
		// Saving sends 13027 with mode 1 and the new count, and no march request.
		Assert.Empty(Sent(17571));
	}

	[Fact]
	public void PresetBeyondTheTroopsOwnedStaysUnsavableWhenOneCountIsEdited()
	{
		string city = File.ReadAllText(Path.Combine(Replies, "13001.json"));
		Reply("13001", city.Replace("\"type_id\":1,\"level\":5", "\"type_id\":1,\"level\":15"));
		// The preset asks for 900 + 600 = 1,500 troops against the 1,000 shown as the limit, so
		// March starts disabled.
		Reply("13026", "{\"troop_setting\":{\"setting_1\":{\"101\":900,\"201\":600},\"setting_2\":{}}}");
		Start();
		OpenTroopList();
		session.Execute("tap mode1");
		Assert.True(Engine.RunUntil(() => session.Execute("screen").Contains("btnMarch [button disabled]"), 60));
		session.Execute("type input 250");
		string screen = session.Execute("screen");
		Assert.Contains("lblMarch \"Save\"", screen);
		// After one count is edited the button becomes Save but stays disabled.
		Assert.Contains("btnMarch [button disabled]", screen);
	}

	[Fact]
	public void TowersLiftTheFogAndCountOnTheMiniMapAndTheWatchTowerGlowsWhileAnEnemyMarchComes()
	{
		// One tower at (121, 89) with a limit of 2 gives the 1/2 count on the mini map.
		Reply("17061", "{\"list\":[{\"x\":121,\"y\":89,\"left_time\":600}],\"max_tower\":2}");
		Start();
		session.Execute("tap btnCity");
		session.Execute("wait 1");
		Assert.Contains("lblTower \"1/2\"", session.Execute("screen"));
		// The tower lifts the fog from the bare ground it sees, not beyond.
		Assert.True(MapProxy.Instance.MapVO.GetCell(120, 90).IsView);
		Assert.False(MapProxy.Instance.MapVO.GetCell(116, 88).IsView);
		Assert.False(MainGame.Instance.map.hexLayer.FindCell(120, 90).fog.gameObject.activeSelf);
		Assert.True(MainGame.Instance.map.hexLayer.FindCell(116, 88).fog.gameObject.activeSelf);
		// A 14005 push with the start phase lights the watchtower glow; one with the end phase
		// removes it.
		session.Server.Push(14005, "{\"attack_phase\":\"start\",\"attack_type\":1,\"attacker_name\":\"Raider\"}");
		Assert.True(Engine.RunUntil(() => session.Execute("screen").Contains("glow [sprite watchtower_warning]"), 60));
		session.Server.Push(14005, "{\"attack_phase\":\"end\",\"attack_type\":1,\"attacker_name\":\"Raider\"}");
		Assert.True(Engine.RunUntil(() => !session.Execute("screen").Contains("watchtower_warning"), 60));
	}

	/// <summary>
	/// The troop window currently open, found by type.
	/// </summary>
	static SelectTroopList TroopList { get { return UnityEngine.Object.FindObjectOfType<SelectTroopList>(); } }
}
