using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

// The item screens from the host's start, with the test's own replies answering first.
public class ItemTests : IDisposable
{
	readonly string folder = Directory.CreateTempSubdirectory().FullName;
	readonly Host.Session session;

	public ItemTests()
	{
		Clear();
		Settings.InitDone = false;
		session = new Host.Session(0, string.Join(Path.PathSeparator, folder, Path.Combine(AppContext.BaseDirectory, "replies")));
		Assert.True(Engine.RunUntil(() => MainGame.Instance != null && DragonProxy.Instance.Dragon != null, 60));
		Engine.RunFrames(2);
	}

	public void Dispose()
	{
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

	void Reply(int cmd, string body) { File.WriteAllText(Path.Combine(folder, cmd + ".json"), body); }

	List<Newtonsoft.Json.Linq.JToken> Sent(int cmd)
	{
		return session.Server.Requests.Where(r => (int)r["header"]["cmd"] == cmd).Select(r => r["body"]).ToList();
	}

	static bool Open(string window) { return GKFrameManager.Instance.GKFrame.HasWindow(window); }

	[Fact]
	public void ThePaidBuildersWindowListsItsItemsAndUsesTheChosenOne()
	{
		session.Execute("tap payBuildingWorker");
		string screen = session.Execute("screen");
		Assert.Contains("42001", screen);
		Assert.Contains("\"Hires a second builder for 48 hours.\"", screen);
		Assert.Contains("lblPrice \"1,200\"", screen);
		session.Execute("tap btnUse");
		Assert.True(Engine.RunUntil(() => !Open(QuickWindow.ID), 60));
		Assert.Equal(42001, (int)Sent(13202).Single()["item_type"]);
		Assert.Null(ItemProxy.Instance.getPlayerItemVO(42001));
	}
}
