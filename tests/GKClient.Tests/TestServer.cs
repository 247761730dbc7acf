using System;
using System.IO;
using SELSAVIO.Net;

// The server stand-in on a free port, answering from a reply folder the test writes; the game's
// link points at it until Dispose.
public sealed class TestServer : IDisposable
{
	public readonly string Folder = Directory.CreateTempSubdirectory().FullName;
	public readonly GameServer Server;

	public TestServer()
	{
		Server = new GameServer(0, Folder);
		Environment.SetEnvironmentVariable(NetAPI.PORT_VARIABLE, Server.Port.ToString());
	}

	public void Reply(int cmd, string body) { File.WriteAllText(Path.Combine(Folder, cmd + ".json"), body); }

	public void Dispose()
	{
		GKNet.Instance.CloseAll();
		Server.Dispose();
		Environment.SetEnvironmentVariable(NetAPI.PORT_VARIABLE, null);
		Directory.Delete(Folder, true);
	}
}
