using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

// The game started through the host for a test class: the test's own reply folder answers first,
// then a shipped subfolder if one is named, then the shipped replies; Dispose ends it all.
public abstract class GameStart : IDisposable
{
	protected static readonly string Replies = Path.Combine(AppContext.BaseDirectory, "replies");
	protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
	protected Host.Session session;
	// The errors and exceptions logged once the game is in.
	protected readonly List<string> errors = new List<string>();

	// In game: once the main scene and the dragon are there, then until() if given, and two frames.
	protected void Start(string shipped = null, bool inGame = true, Func<bool> until = null)
	{
		Clear();
		Settings.InitDone = false;
		session = new Host.Session(0, string.Join(Path.PathSeparator, new[] { folder, shipped == null ? null : Path.Combine(Replies, shipped), Replies }.Where(f => f != null)));
		if (!inGame) return;
		Assert.True(Engine.RunUntil(() => MainGame.Instance != null && DragonProxy.Instance.Dragon != null, 60));
		if (until != null) Assert.True(Engine.RunUntil(until, 60));
		Engine.RunFrames(2);
		Application.logMessageReceived += Log;
	}

	void Log(string message, string stack, LogType type)
	{
		if (type == LogType.Exception || type == LogType.Error) errors.Add(message);
	}

	// What the game registered goes too, so that its link's last news reaches no one.
	public virtual void Dispose()
	{
		Application.logMessageReceived -= Log;
		session.Dispose();
		Clear();
		Environment.SetEnvironmentVariable(NetAPI.PORT_VARIABLE, null);
		Directory.Delete(folder, true);
	}

	protected static void Clear()
	{
		Facade.Instance.RemoveAllMediator();
		Facade.Instance.RemoveAllCommand();
		Facade.Instance.RemoveAllProxy();
	}

	protected void Reply(string file, string body) { File.WriteAllText(Path.Combine(folder, file + ".json"), body); }

	// The requests of that command (and action, if given).
	protected JObject[] Sent(int cmd, int action = -1)
	{
		return session.Server.Requests.Where(r => (int)r["header"]["cmd"] == cmd && (action < 0 || (int)r["body"]["action"] == action)).ToArray();
	}
}
