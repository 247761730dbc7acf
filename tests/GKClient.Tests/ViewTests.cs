using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

// The prefabs' joins (view files) from the host's start, with the dragon away travelling and the
// test's own replies answering first.
public class ViewTests : IDisposable
{
	readonly string folder = Directory.CreateTempSubdirectory().FullName;
	readonly List<string> errors = new List<string>();
	Host.Session session;

	void Start()
	{
		Clear();
		string replies = Path.Combine(AppContext.BaseDirectory, "replies");
		Settings.InitDone = false;
		session = new Host.Session(0, string.Join(Path.PathSeparator, folder, Path.Combine(replies, "dragon-travelling"), replies));
		Assert.True(Engine.RunUntil(() => MainGame.Instance != null && DragonProxy.Instance.Dragon != null, 60));
		Engine.RunFrames(2);
		Application.logMessageReceived += Log;
	}

	void Log(string message, string stack, LogType type)
	{
		if (type == LogType.Exception || type == LogType.Error) errors.Add(message);
	}

	public void Dispose()
	{
		Application.logMessageReceived -= Log;
		session.Dispose();
		Clear();
		Environment.SetEnvironmentVariable(NetAPI.PORT_VARIABLE, null);
		Directory.Delete(folder, true);
	}

	static void Clear()
	{
		Facade.Instance.RemoveAllMediator();
		Facade.Instance.RemoveAllCommand();
		Facade.Instance.RemoveAllProxy();
	}

	void Reply(string file, string body) { File.WriteAllText(Path.Combine(folder, file + ".json"), body); }

	IEnumerable<int> Actions(int cmd)
	{
		return session.Server.Requests.Where(r => (int)r["header"]["cmd"] == cmd).Select(r => (int)r["body"]["action"]);
	}

	[Fact]
	public void TheDialogsStrokeButtonSendsItsActionAndShowsTheCooldown()
	{
		Start();
		session.Execute("tap btnDragonTraval");
		session.Execute("tap btnStroke");
		Assert.True(Engine.RunUntil(() => Actions(13409).Contains(1), 30));
		Assert.True(Engine.RunUntil(() => Regex.IsMatch(session.Execute("screen"), "lblStokeTime \"\\d+d \\d\\d:\\d\\d:\\d\\d\""), 30));
	}

	[Fact]
	public void AnErrorReplyTakesTheCodesServerErrorAlert()
	{
		Reply("13409-1", "{\"error\":{\"error_no\":777,\"error_msg\":\"no such key\",\"error_type\":0}}");
		Start();
		session.Execute("tap btnDragonTraval");
		session.Execute("tap btnStroke");
		Assert.True(Engine.RunUntil(() => session.Execute("screen").Contains("lblContent \"Server error 777.\""), 30));
	}

	[Fact]
	public void TheSevenDayWindowFillsItsSevenCells()
	{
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
		Engine.RunFrames(2);
		var items = UnityEngine.Object.FindObjectsOfType<DragonTalentViewItem>();
		Assert.NotEmpty(items);
		UICamera.Notify(items.First().btnUse.gameObject, "OnClick", null);
		Assert.True(Engine.RunUntil(() => Actions(13409).Contains(12), 30));
		Assert.Empty(errors);
	}
}
