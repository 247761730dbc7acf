using System;
using System.IO;
using GKServer;
using SELSAVIO.MVC;
using SELSAVIO.Net;
using UnityEngine;
using Xunit;

// NetProxy's link to the server stand-in on a free port, with a reply folder the test writes.
public class NetProxyTests : IDisposable
{
	readonly string folder = Directory.CreateTempSubdirectory().FullName;
	readonly GameServer server;

	public NetProxyTests()
	{
		Engine.Reset();
		GKNet.Instance.CloseAll();
		File.WriteAllText(Path.Combine(folder, "13408.json"), "{}");
		server = new GameServer(0, folder);
		Environment.SetEnvironmentVariable(NetAPI.PORT_VARIABLE, server.Port.ToString());
	}

	public void Dispose()
	{
		GKNet.Instance.CloseAll();
		server.Dispose();
		Environment.SetEnvironmentVariable(NetAPI.PORT_VARIABLE, null);
		Directory.Delete(folder, true);
	}

	[Fact]
	public void PushThatAnswersNoRequestReachesItsListener()
	{
		PushNoticeServerVO got = null;
		bool answered = false;
		GKNet.Instance.Listen<PushNoticeServerVO>(NetAPI.GAME_SERVER, 14001, p => got = p);
		GKNet.Instance.Send<object>(NetAPI.GAME_SERVER, 13408, null, r => answered = true);
		Assert.True(Engine.RunUntil(() => answered, 60));
		server.Push(14002, "{}");
		server.Push(14001, "{\"type\":3,\"id\":\"12\",\"args\":{\"x\":1}}");
		Assert.True(Engine.RunUntil(() => got != null, 60));
		Assert.Equal(3, got.type);
		Assert.Equal("12", got.id);
		Assert.Equal(1, Convert.ToInt32(got.args["x"]));
	}
}
