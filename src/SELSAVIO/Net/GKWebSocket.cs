using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SELSAVIO.Net
{
	/// <summary>
	/// The link to one server: sends text, hands every message it reads to GKNet, and tells GKNet
	/// when the link is lost. Its threads never touch the game: all goes through GKNet.Post.
	/// </summary>
	public class GKWebSocket
	{
		public const int RECONNECT_MAX = 3;
		public const int RECONNECT_DELAY_MS = 1000;

		public readonly string url;
		private volatile ClientWebSocket ws;
		private volatile Task<ClientWebSocket> link;
		private Task sent = Task.CompletedTask;
		private volatile bool closed;

		public GKWebSocket (string url)
		{
			this.url = url;
			Connect (true);
		}

		public bool IsOpen
		{
			get{ return ws.State == WebSocketState.Open; }
		}

		/// <summary>
		/// Once connected, hands the headers of the server's handshake answer to onOpen.
		/// </summary>
		public void Opened (Action<Dictionary<string, string>> onOpen)
		{
			link.ContinueWith (t => {
				if (t.Result == null) return;
				var headers = new Dictionary<string, string> ();
				foreach (var h in t.Result.HttpResponseHeaders) headers[h.Key] = string.Join (",", h.Value);
				GKNet.Instance.Post (() => onOpen (headers));
			});
		}

		/// <summary>
		/// Sends in the order of the calls, once connected; called on the main thread.
		/// </summary>
		public void Send (string text)
		{
			sent = Send (sent, link, text);
		}

		private async Task Send (Task before, Task<ClientWebSocket> connected, string text)
		{
			await before;
			ClientWebSocket socket = await connected;
			if (socket == null) return;
			try {
				await socket.SendAsync (new ArraySegment<byte> (Encoding.UTF8.GetBytes (text)), WebSocketMessageType.Text, true, CancellationToken.None);
			} catch (Exception e) {
				// The read loop sees the same loss and reports it.
				GKLog.PrintfError ("send to " + url + ": " + e.Message);
			}
		}

		/// <summary>
		/// Tries RECONNECT_MAX times to connect again, then tells how it went.
		/// </summary>
		public async void TryToReconnect ()
		{
			for (int i = 0; i < RECONNECT_MAX && !closed; i++) {
				GKNet.Instance.Post (() => GKNet.Instance.Notify (GKWebSocketErrors.STATE_CONNECTING, this));
				ClientWebSocket old = ws;
				Task<ClientWebSocket> next = Connect (false);
				old.Abort ();
				if (await next != null) {
					GKNet.Instance.Post (() => {
						GKNet.Instance.Notify (GKWebSocketErrors.CONNECTION_RE_CONNECTED, this);
						// The game picks up where it was.
						SELSAVIO.MVC.Facade.Instance.SendNotification (new SELSAVIO.MVC.DefaultNotication ("reconnect_game"));
					});
					return;
				}
				await Task.Delay (RECONNECT_DELAY_MS);
			}
			if (!closed) GKNet.Instance.Post (() => GKNet.Instance.Notify (GKWebSocketErrors.CONNECTION_RE_CONNECTED_MAX, this));
		}

		public void Close ()
		{
			closed = true;
			ws.Abort ();
		}

		private Task<ClientWebSocket> Connect (bool reportFailure)
		{
			var socket = new ClientWebSocket ();
			socket.Options.CollectHttpResponseDetails = true;
			ws = socket;
			link = Connect (socket, reportFailure);
			return link;
		}

		private async Task<ClientWebSocket> Connect (ClientWebSocket socket, bool reportFailure)
		{
			try {
				await socket.ConnectAsync (new Uri (url), CancellationToken.None);
			} catch (Exception e) {
				GKLog.PrintfError ("connect to " + url + ": " + e.Message);
				if (reportFailure && !closed) GKNet.Instance.Post (() => GKNet.Instance.Lost (this));
				return null;
			}
			// Read on the pool, outside any caller's synchronization context: the loop lasts as long
			// as the link, and a context waiting for its work to end would wait for the link.
			Task.Run (() => Read (socket));
			return socket;
		}

		private async void Read (ClientWebSocket socket)
		{
			var buffer = new byte[8192];
			var text = new MemoryStream ();
			try {
				while (true) {
					var r = await socket.ReceiveAsync (new ArraySegment<byte> (buffer), CancellationToken.None);
					if (r.MessageType == WebSocketMessageType.Close) break;
					text.Write (buffer, 0, r.Count);
					if (!r.EndOfMessage) continue;
					string message = Encoding.UTF8.GetString (text.ToArray ());
					text.SetLength (0);
					GKNet.Instance.Post (() => GKNet.Instance.Receive (message));
				}
			} catch (Exception e) {
				// A link closed on purpose ends its read; that is no error.
				if (!closed) GKLog.PrintfError ("read from " + url + ": " + e.Message);
			}
			if (socket == ws && !closed) GKNet.Instance.Post (() => GKNet.Instance.Lost (this));
		}
	}
}
