using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

// The start from the host's first scene against the server stand-in, with the shipped replies.
public class StartupTests : IDisposable
{
	/// <summary>
	/// Each test gets its own copy, so it may delete a reply file without touching the shipped set.
	/// </summary>
	readonly string folder = Directory.CreateTempSubdirectory().FullName;
	Host.Session session;

	public StartupTests()
	{
		foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "replies")))
			File.Copy(f, Path.Combine(folder, Path.GetFileName(f)));
		Facade.Instance.RemoveAllMediator();
		Facade.Instance.RemoveAllCommand();
		Facade.Instance.RemoveAllProxy();
		Settings.InitDone = false;
	}

	public void Dispose()
	{
		session.Dispose();
		Environment.SetEnvironmentVariable(NetAPI.PORT_VARIABLE, null);
		Environment.SetEnvironmentVariable("GK_DEBUG_BUILD", null);
		Directory.Delete(folder, true);
	}

	int[] Sent()
	{
		// Returns the command numbers of all requests the stand received, in arrival order.
		return session.Server.Requests.Select(r => (int)r["header"]["cmd"]).ToArray();
	}

	// A dev build: the developer logs in on DevLogin, then the chain runs.
	[Fact]
	public void DevLoginStartsTheLoadingChainToInitDone()
	{
		Environment.SetEnvironmentVariable("GK_DEBUG_BUILD", "1");
		session = new Host.Session(0, folder);
		// Nothing is sent before the login button is tapped.
		Assert.Empty(Sent());
		session.Execute("type lblName dev-7");
		session.Execute("tap btnLogin");
		Assert.Equal("dev-7", Settings.testMobileId);
		Assert.True(Engine.RunUntil(() => Settings.InitDone, 60));
		Assert.Equal(new[] { 13110, 13001, 13047, 13206, 13112, 13601, 13113, 13303, 13302, 13302, 13302 }, Sent().Take(11));
		// Requests 8 to 10, the three 13302 sends, carry the task types ALLIANCE, USER and VIP, in
		// that order.
		Assert.Equal(new[] { (int)TaskType.ALLIANCE, (int)TaskType.USER, (int)TaskType.VIP }, session.Server.Requests.Skip(8).Take(3).Select(r => (int)r["body"]["type"]));
		Assert.Equal(StartUp.MAIN_SCENE, Engine.ActiveSceneName);
		Assert.Equal("Tester", PlayerProxy.Instance.playerVO.name);
		Assert.Equal(5, CityProxy.Instance.City.getCastleBuilding().level);
		Assert.Equal(3, ItemProxy.Instance.getPlayerItemCount(20301));
		Assert.Equal(1, BuffProxy.Instance.getAllPlayerBuffs().Single(b => b.subType == 101).status);
		Assert.Equal(2, ResearchProxy.Instance.levels[1001]);
		Assert.Single(TaskProxy.Instance.getPlayerTasks());
		Assert.Single(TaskProxy.Instance.getPlayerVipTasks());
		// ServerTime is synced to within 5 seconds of the real clock.
		Assert.InRange(Settings.ServerTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -5, 5);
		// The main scene's timed requests follow, each to its proxy.
		Assert.True(Engine.RunUntil(() => DragonProxy.Instance.Dragon != null, 60));
		// Checked as a set, so the order of these requests does not matter.
		Assert.Subset(Sent().ToHashSet(), new HashSet<int> { 13603, 17501, 13701, 13106, 17061, 13405, 17071, 13501, 13204, 17531 });
	}

	[Fact]
	public void FailedReplyStopsTheChainOnTheLoadingAlert()
	{
		// Without this reply file, the 13113 request fails.
		File.Delete(Path.Combine(folder, "13113.json"));
		session = new Host.Session(0, folder);
		Alert alert = StartUp.instance.alert;
		Assert.True(Engine.RunUntil(() => alert.gameObject.activeSelf, 60));
		Assert.Equal(13113, Sent().Last());
		Assert.False(Settings.InitDone);
		Assert.Contains("13113", alert.lblContent.text);
		// After the wait, nothing further is sent: the chain stays stopped.
		session.Execute("wait 1");
		Assert.Equal(13113, Sent().Last());
	}

	[Fact]
	public void RestartGameTearsDownAndStartsAgain()
	{
		session = new Host.Session(0, folder);
		Assert.True(Engine.RunUntil(() => Settings.InitDone, 60));
		ItemProxy items = ItemProxy.Instance;
		// The restart runs at once: when SendNotification returns, InitDone is false,
		// ItemProxy.Instance is null and the first scene is active.
		Facade.Instance.SendNotification(new DefaultNotication("restart_game"));
		Assert.False(Settings.InitDone);
		Assert.Null(ItemProxy.Instance);
		Assert.Equal(Host.Session.FirstScene, Engine.ActiveSceneName);
		Assert.True(Engine.RunUntil(() => Settings.InitDone, 60));
		Assert.NotSame(items, ItemProxy.Instance);
		// The start ran twice, so 13110 went out twice.
		Assert.Equal(2, Sent().Count(c => c == 13110));
	}
}
