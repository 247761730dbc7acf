/*
 * Tests GKNet against a fresh TestServer: typed replies, the request indicator, missing replies
 * and a dropped link. The constructor clears the facade's commands and registers one that collects
 * net error notifications, and queues a 13408 reply. Error paths are checked by sending commands
 * that have no reply file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELSAVIO.MVC;
using SELSAVIO.Net;
using UnityEngine;
using Xunit;

// GKNet against the server stand-in on a free port, with a reply folder the test writes.
public class NetTests : IDisposable
{
	/// <summary>
	/// The shape the 13408 reply is parsed into.
	/// </summary>
	public class DragonReply { public string name; public int[] skill; }

	/// <summary>
	/// Collects each net error notification; the static list is cleared in the constructor before
	/// every test.
	/// </summary>
	class Heard : SimpleCommand
	{
		public static List<NetErrorNotication> All = new List<NetErrorNotication>();
		public override void Execute(INotification n) { All.Add((NetErrorNotication)n); }
	}

	readonly TestServer stand = new TestServer();

	public NetTests()
	{
		Engine.Reset();
		GKNet.Instance.CloseAll();
		Facade.Instance.RemoveAllCommand();
		Facade.Instance.RegisterCommand(NetErrorNotication.NET_ERROR, () => new Heard());
		Heard.All.Clear();
		stand.Reply(13408, "{\"name\":\"ember\",\"skill\":[4,2]}");
	}

	public void Dispose()
	{
		stand.Dispose();
	}

	[Fact]
	public void RequestReachesServerAndReplyComesToTypedCallbackInAFrame()
	{
		DragonReply got = null;
		int thread = 0;
		var claim = new GameObject("claim");
		// Showing the indicator for 13408 hides the objects in its mutex array until the reply
		// arrives.
		NetIndicatorManager.Instance.ShowIndicator(13408, new NetIndicatorVO { trigger = new GameObject("dialog"), mutexArray = new[] { claim } });
		Assert.False(claim.activeSelf);
		GKNet.Instance.Send<DragonReply>(NetAPI.GAME_SERVER, 13408, new Dictionary<string, object> { { "dragon_id", 7 } },
			r => { got = r; thread = Environment.CurrentManagedThreadId; });
		Assert.True(Engine.RunUntil(() => got != null, 60));
		var request = stand.Server.Requests.Single();
		Assert.Equal(13408, (int)request["header"]["cmd"]);
		Assert.Equal(7, (int)request["body"]["dragon_id"]);
		Assert.Equal("ember", got.name);
		Assert.Equal(new[] { 4, 2 }, got.skill);
		Assert.Equal(Environment.CurrentManagedThreadId, thread);
		Assert.True(claim.activeSelf);
		// After the reply, the hidden object is shown again and no NetIndicator object remains.
		Assert.DoesNotContain(Engine.AllGameObjects, g => g.name == "NetIndicator");
	}

	[Fact]
	public void CommandWithoutReplyTakesErrorCallbackElseNetError()
	{
		ServerPacket.Error error = null;
		bool plainError = false;
		// Four commands get no reply. Send with an error callback receives the error with
		// NO_REPLY_ERROR, and Send1 calls its plain callback. Send with false as its last argument
		// raises nothing, and only the fourth, with no error handler, raises the single SVR_ERROR
		// notification.
		GKNet.Instance.Send<DragonReply>(NetAPI.GAME_SERVER, 13999, null, r => { }, e => error = e);
		GKNet.Instance.Send1<DragonReply>(NetAPI.GAME_SERVER, 13998, null, r => { }, () => plainError = true);
		GKNet.Instance.Send<object>(NetAPI.GAME_SERVER, 13103, null, r => { }, null, false);
		GKNet.Instance.Send<object>(NetAPI.GAME_SERVER, 13997, null, r => { });
		Assert.True(Engine.RunUntil(() => Heard.All.Count > 0, 60));
		Assert.Equal(GameServer.NO_REPLY_ERROR, error.error_no);
		Assert.True(plainError);
		var noti = Heard.All.Single();
		Assert.Equal(GKWebSocketErrors.SVR_ERROR, noti.state);
		Assert.Equal("no reply for 13997", noti.error.errStr);
	}

	[Fact]
	public void OpenedLinkDroppedRaisesNetErrorAndReconnects()
	{
		Dictionary<string, string> head = null;
		// The open callback receives the handshake headers, among them Upgrade: websocket.
		GKNet.Instance.Open<Dictionary<string, string>>(NetAPI.GAME_SERVER, h => head = h);
		Assert.True(Engine.RunUntil(() => head != null, 60));
		Assert.Equal("websocket", head["Upgrade"]);
		// Dropping every client raises CONNECTION_ERR, and the socket in that notification
		// reconnects. A send after that gets its reply again.
		stand.Server.DropClients();
		Assert.True(Engine.RunUntil(() => Heard.All.Count > 0, 60));
		var lost = Heard.All.Single();
		Assert.Equal(GKWebSocketErrors.CONNECTION_ERR, lost.state);
		lost.socket.TryToReconnect();
		Assert.True(Engine.RunUntil(() => Heard.All.Last().state == GKWebSocketErrors.CONNECTION_RE_CONNECTED, 60));
		DragonReply got = null;
		GKNet.Instance.Send<DragonReply>(NetAPI.GAME_SERVER, 13408, null, r => got = r);
		Assert.True(Engine.RunUntil(() => got != null, 60));
	}
}
