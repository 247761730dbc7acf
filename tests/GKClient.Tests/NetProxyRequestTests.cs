/*
 * Tests NetProxy requests and pushes against a fresh TestServer. The constructor empties the
 * facade's proxies and commands, registers a NetProxy and a command that collects push notices,
 * and queues a 13045 reply. One test checks the request fields and the reply that reaches the
 * caller; the other checks a failed request and a pushed notice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SELSAVIO.MVC;
using SELSAVIO.Net;
using UnityEngine;
using Xunit;

// NetProxy against the server stand-in on a free port, with a reply folder the test writes.
public class NetProxyRequestTests : IDisposable
{
	/// <summary>
	/// Collects every push notice the facade delivers. The list is static because the facade makes
	/// a new command for each notification, so the constructor clears it.
	/// </summary>
	class Heard : SimpleCommand
	{
		public static List<PushNoticeNotication> All = new List<PushNoticeNotication>();
		public override void Execute(INotification n) { All.Add((PushNoticeNotication)n); }
	}

	readonly TestServer stand = new TestServer();

	public NetProxyRequestTests()
	{
		Engine.Reset();
		GKNet.Instance.CloseAll();
		Facade.Instance.RemoveAllProxy();
		Facade.Instance.RemoveAllCommand();
		Facade.Instance.RegisterProxy(new NetProxy());
		// The factory gives the facade a fresh Heard for each notification it handles.
		Facade.Instance.RegisterCommand(PushNoticeNotication.NAME, () => new Heard());
		Heard.All.Clear();
		stand.Reply(13045, "{\"x\":12,\"y\":-7}");
	}

	public void Dispose()
	{
		stand.Dispose();
	}

	[Fact]
	public void RequestCarriesItsCommandAndKeysAndItsReplyReachesTheCaller()
	{
		int[] cell = null;
		// The two keys go into the body as type and level, and the x/y reply reaches the callback
		// as {12, -7}.
		NetProxy.Instance.FindEntityCell(c => cell = c, 3, 5);
		Assert.True(Engine.RunUntil(() => cell != null, 60));
		var request = stand.Server.Requests.Single();
		Assert.Equal(13045, (int)request["header"]["cmd"]);
		Assert.Equal(3, (int)request["body"]["type"]);
		Assert.Equal(5, (int)request["body"]["level"]);
		Assert.Equal(new[] { 12, -7 }, cell);
	}

	[Fact]
	public void FailedFindGivesNullAndAPushedNoticeBecomesANotification()
	{
		// Without its reply file the command gets no answer, and the callback receives null; cell
		// starts non-null so the null can be seen.
		File.Delete(Path.Combine(stand.Folder, "13045.json"));
		bool called = false;
		int[] cell = { 0 };
		// Once broadcasts are received, only the 14001 push becomes a notification; the 14999 push
		// adds nothing, as Single shows.
		NetProxy.Instance.ReceiveServerBroadCast(NetAPI.GAME_SERVER);
		NetProxy.Instance.FindEntityCell(c => { called = true; cell = c; }, 3);
		Assert.True(Engine.RunUntil(() => called, 60));
		Assert.Null(cell);
		stand.Server.Push(14999, "{}");
		stand.Server.Push(14001, "{\"type\":3,\"id\":\"12\",\"args\":{\"x\":1}}");
		Assert.True(Engine.RunUntil(() => Heard.All.Count > 0, 60));
		var notice = Heard.All.Single();
		Assert.Equal(3, notice.type);
		Assert.Equal("12", notice.id);
		Assert.Equal(1, Convert.ToInt32(notice.args["x"]));
	}
}
