// Stands in for the game's server: a WebSocket server on loopback that answers each request
// {"header":{"no":N,"cmd":CMD},"body":{...}} with the JSON body of the file CMD.json in its reply
// folder, as {"header":{"no":N,"cmd":CMD,"succ":true},"body":...}. A command without a file gets
// "succ":false and an "error". A request whose body has an "action" is answered from
// CMD-ACTION.json where there is one. A reply file with a top-level "error" gives a failed reply
// with that error; its top-level "push" list ({"cmd","body"} each) is pushed after the reply. The
// reply folder may list several folders (joined by the path separator): the first one holding the
// file answers. A string "now", "now+N" or "now-N" (N seconds) anywhere in a reply file is sent as
// that unix time, a number, from the server's clock. It keeps the requests it got, for tests to
// read; Push sends a packet that answers no request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

public class GameServer : IDisposable
{
    public const int NO_REPLY_ERROR = 404;

    readonly TcpListener listener;
    readonly List<JObject> requests = new List<JObject>();
    readonly List<WebSocket> clients = new List<WebSocket>();

    public string ReplyFolder { get; }
    public int Port { get; }

    // port 0 picks a free port; Port tells which one.
    public GameServer(int port = 0, string replyFolder = null)
    {
        ReplyFolder = replyFolder ?? Path.Combine(AppContext.BaseDirectory, "replies");
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        Task.Run(Accept);
    }

    public JObject[] Requests { get { lock (requests) return requests.ToArray(); } }

    // Closes every open connection (the clients see the link drop); the server keeps listening.
    public void DropClients()
    {
        lock (clients)
        {
            foreach (var ws in clients) ws.Abort();
            clients.Clear();
        }
    }

    // Sends every connected client a packet that answers no request (no 0), as the server does
    // when something happens to the player.
    public void Push(int cmd, string body)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(Packet(cmd, JToken.Parse(body)));
        lock (clients)
        {
            foreach (var ws in clients) Send(ws, bytes).Wait();
        }
    }

    static string Packet(int cmd, JToken body)
    {
        var packet = new JObject { ["header"] = new JObject { ["no"] = 0, ["cmd"] = cmd, ["succ"] = true }, ["body"] = body };
        return packet.ToString(Newtonsoft.Json.Formatting.None);
    }

    static readonly ConditionalWeakTable<WebSocket, SemaphoreSlim> Gates = new ConditionalWeakTable<WebSocket, SemaphoreSlim>();

    // One message at a time on a link: a push and a reply may cross.
    static async Task Send(WebSocket ws, byte[] bytes)
    {
        SemaphoreSlim gate = Gates.GetValue(ws, _ => new SemaphoreSlim(1));
        await gate.WaitAsync();
        try { await ws.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None); }
        finally { gate.Release(); }
    }

    public void Dispose()
    {
        listener.Stop();
        DropClients();
    }

    async Task Accept()
    {
        while (true)
        {
            TcpClient tcp;
            try { tcp = await listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Serve(tcp));
        }
    }

    async Task Serve(TcpClient tcp)
    {
        using (tcp)
        {
            var stream = tcp.GetStream();
            string key = ReadHandshake(stream);
            if (key == null) return;
            string accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            var ws = WebSocket.CreateFromStream(stream, true, null, TimeSpan.FromSeconds(30));
            lock (clients) clients.Add(ws);
            byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nDate: " + DateTime.UtcNow.ToString("r") + "\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            stream.Write(answer, 0, answer.Length);
            var buffer = new byte[8192];
            var text = new MemoryStream();
            try
            {
                while (true)
                {
                    var r = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (r.MessageType == WebSocketMessageType.Close) break;
                    text.Write(buffer, 0, r.Count);
                    if (!r.EndOfMessage) continue;
                    var pushes = new List<JToken>();
                    string reply = Answer(Encoding.UTF8.GetString(text.ToArray()), pushes);
                    text.SetLength(0);
                    await Send(ws, Encoding.UTF8.GetBytes(reply));
                    foreach (var p in pushes) await Send(ws, Encoding.UTF8.GetBytes(Packet((int)p["cmd"], p["body"])));
                }
            }
            catch (Exception) { }
            lock (clients) clients.Remove(ws);
        }
    }

    // Reads the HTTP upgrade request up to its blank line and gives its Sec-WebSocket-Key.
    static string ReadHandshake(Stream stream)
    {
        var head = new StringBuilder();
        while (!head.ToString().EndsWith("\r\n\r\n"))
        {
            int b = stream.ReadByte();
            if (b < 0) return null;
            head.Append((char)b);
        }
        foreach (string line in head.ToString().Split("\r\n"))
        {
            if (line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase)) return line.Substring(18).Trim();
        }
        return null;
    }

    string Answer(string text, List<JToken> pushes)
    {
        var request = JObject.Parse(text);
        lock (requests) requests.Add(request);
        var header = (JObject)request["header"];
        var reply = new JObject { ["header"] = new JObject { ["no"] = header["no"], ["cmd"] = header["cmd"] } };
        var action = (request["body"] as JObject)?["action"];
        string file = null;
        foreach (string folder in ReplyFolder.Split(Path.PathSeparator))
        {
            if (action != null && File.Exists(Path.Combine(folder, header["cmd"] + "-" + action + ".json"))) file = Path.Combine(folder, header["cmd"] + "-" + action + ".json");
            else if (File.Exists(Path.Combine(folder, header["cmd"] + ".json"))) file = Path.Combine(folder, header["cmd"] + ".json");
            if (file != null) break;
        }
        if (file != null)
        {
            var body = JToken.Parse(File.ReadAllText(file));
            Clock(body);
            var obj = body as JObject;
            if (obj != null && obj["push"] is JArray)
            {
                pushes.AddRange((JArray)obj["push"]);
                obj.Remove("push");
            }
            reply["header"]["succ"] = obj == null || obj["error"] == null;
            reply["body"] = obj != null && obj["error"] != null ? new JObject() : body;
            if (obj != null && obj["error"] != null) reply["error"] = obj["error"];
        }
        else
        {
            reply["header"]["succ"] = false;
            reply["body"] = new JObject();
            reply["error"] = new JObject { ["error_no"] = NO_REPLY_ERROR, ["error_msg"] = "no reply for " + header["cmd"], ["error_type"] = 0 };
        }
        return reply.ToString(Newtonsoft.Json.Formatting.None);
    }

    // Writes the server's clock where a reply file says "now", "now+N" or "now-N".
    static void Clock(JToken token)
    {
        if (!(token is JContainer container)) return;
        foreach (var value in container.Descendants().OfType<JValue>().ToList())
        {
            var m = value.Type == JTokenType.String ? Regex.Match((string)value, @"^now([+-]\d+)?$") : Match.Empty;
            if (m.Success) value.Value = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + (m.Groups[1].Success ? long.Parse(m.Groups[1].Value) : 0);
        }
    }
}
