/*
 * Tests that a server push answering no request reaches a listener registered with GKNet.Listen. A
 * first request and its answer bring up the link; then two pushes are sent, and only the listened
 * command is delivered and parsed into PushNoticeServerVO.
 */
using System;
using GKServer;
using SELSAVIO.MVC;
using SELSAVIO.Net;
using UnityEngine;
using Xunit;

// NetProxy's link to the server stand-in on a free port, with a reply folder the test writes.
public class NetProxyTests : IDisposable
{
	readonly TestServer stand = new TestServer();

	public NetProxyTests()
	{
		Engine.Reset();
		GKNet.Instance.CloseAll();
		stand.Reply(13408, "{}");
	}

	public void Dispose()
	{
		stand.Dispose();
	}

	[Fact]
	public void PushThatAnswersNoRequestReachesItsListener()
	{
		PushNoticeServerVO got = null;
		bool answered = false;
		GKNet.Instance.Listen<PushNoticeServerVO>(NetAPI.GAME_SERVER, 14001, p => got = p);
		// The link is opened by this request, so the pushes are only sent after its answer
		// arrives.
		GKNet.Instance.Send<object>(NetAPI.GAME_SERVER, 13408, null, r => answered = true);
		Assert.True(Engine.RunUntil(() => answered, 60));
		// Nothing listens for 14002, so got is still set only by the 14001 push.
		stand.Server.Push(14002, "{}");
		stand.Server.Push(14001, "{\"type\":3,\"id\":\"12\",\"args\":{\"x\":1}}");
		Assert.True(Engine.RunUntil(() => got != null, 60));
		Assert.Equal(3, got.type);
		Assert.Equal("12", got.id);
		Assert.Equal(1, Convert.ToInt32(got.args["x"]));
	}
}
