using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using SELSAVIO.MVC;
using UnityEngine;

namespace SELSAVIO.Net
{
	/// <summary>
	/// The game's link to its servers. Each request gets a sequence number and waits for the reply
	/// with the same number; replies and errors are handled on the main thread, in a frame.
	/// </summary>
	public class GKNet
	{
		/// <summary>
		/// The server's failed replies that say it is closed for maintenance, or that the account may
		/// not log in (until the time in the error's args).
		/// </summary>
		public const int SERVER_MAINTENANCE = 10001;
		public const int FORBID_LOGIN = 10002;

		private static GKNet _instance;

		public static GKNet Instance
		{
			get{
				if (_instance == null) {
					_instance = new GKNet ();
				}
				return _instance;
			}
		}

		private readonly Dictionary<string, GKWebSocket> sockets = new Dictionary<string, GKWebSocket> ();
		private readonly Dictionary<int, Action<ServerPacket>> waiting = new Dictionary<int, Action<ServerPacket>> ();
		private readonly Dictionary<int, Action<ServerPacket>> pushes = new Dictionary<int, Action<ServerPacket>> ();
		private readonly ConcurrentQueue<Action> mainThread = new ConcurrentQueue<Action> ();
		private GKNetUpdater updater;
		private int no;
		private bool paused;

		/// <summary>
		/// Connects to srv (or keeps the link it has) and, once connected, gives onOpen the headers
		/// of the server's handshake answer.
		/// </summary>
		public void Open<T> (string srv, Action<T> onOpen)
		{
			GetSocket (srv).Opened (headers => onOpen (JsonUtil.ToObject<T> (JsonUtil.ToJson (headers))));
		}

		/// <summary>
		/// A failed reply goes to onErr; without one, and while reportError is set, to the net-error
		/// notification.
		/// </summary>
		public void Send<T> (string srv, int cmd, Dictionary<string, object> param, Action<T> onOk, Action<ServerPacket.Error> onErr = null, bool reportError = true)
		{
			GKWebSocket socket = GetSocket (srv);
			no++;
			waiting[no] = packet => {
				if (packet.header.succ) {
					if (onOk != null) onOk (JsonUtil.ToObject<T> (JsonUtil.ToJson (packet.body)));
				} else if (Refused (packet.error)) {
				} else if (onErr != null) {
					onErr (packet.error);
				} else if (reportError) {
					Facade.Instance.SendNotification (new NetErrorNotication (GKWebSocketErrors.SVR_ERROR, socket, packet.error));
				}
			};
			var request = new Dictionary<string, object> {
				{ "header", new Dictionary<string, object> { { "no", no }, { "cmd", cmd } } },
				{ "body", param }
			};
			string text = JsonUtil.ToJson (request);
			GKLog.PrintfNet (text, true);
			socket.Send (text);
		}

		/// <summary>
		/// Maintenance and a login ban go to the game as "server_maintance" and "forbid_login",
		/// whatever the request.
		/// </summary>
		private static bool Refused (ServerPacket.Error error)
		{
			string name = error == null ? null : error.error_no == SERVER_MAINTENANCE ? "server_maintance" : error.error_no == FORBID_LOGIN ? "forbid_login" : null;
			if (name == null) return false;
			var notification = new NetErrorNotication (name);
			object time;
			if (error.args != null && error.args.TryGetValue ("time", out time)) notification.time = Convert.ToInt32 (time);
			Facade.Instance.SendNotification (notification);
			return true;
		}

		/// <summary>
		/// Send whose error callback takes no arguments.
		/// </summary>
		public void Send1<T> (string srv, int cmd, Dictionary<string, object> param, Action<T> onOk, Action onError)
		{
			Send<T> (srv, cmd, param, onOk, onError == null ? null : (Action<ServerPacket.Error>)(error => onError ()));
		}

		/// <summary>
		/// What srv sends unasked (a packet answering no request) with command cmd goes to onPush.
		/// </summary>
		public void Listen<T> (string srv, int cmd, Action<T> onPush)
		{
			GetSocket (srv);
			pushes[cmd] = packet => onPush (JsonUtil.ToObject<T> (JsonUtil.ToJson (packet.body)));
		}

		public void CloseAll ()
		{
			foreach (GKWebSocket socket in sockets.Values) {
				socket.Close ();
			}
			sockets.Clear ();
			waiting.Clear ();
			pushes.Clear ();
			mainThread.Clear ();
		}

		/// <summary>
		/// false when the app goes to the background: a link lost then is not reported. true when
		/// it comes back: every link lost meanwhile reconnects.
		/// </summary>
		public void AppRestore (bool restore)
		{
			paused = !restore;
			if (!restore) return;
			foreach (GKWebSocket socket in sockets.Values) {
				if (!socket.IsOpen) socket.TryToReconnect ();
			}
		}

		internal void Post (Action action)
		{
			mainThread.Enqueue (action);
		}

		internal void Dispatch ()
		{
			Action action;
			while (mainThread.TryDequeue (out action)) {
				action ();
			}
		}

		internal void Receive (string text)
		{
			GKLog.PrintfNet (text, false);
			ServerPacket packet = JsonUtil.ToObject<ServerPacket> (text);
			Action<ServerPacket> handle;
			if (!waiting.TryGetValue (packet.header.no, out handle)) {
				if (pushes.TryGetValue (packet.header.cmd, out handle)) handle (packet);
				return;
			}
			waiting.Remove (packet.header.no);
			NetIndicatorManager.Instance.HideIndicator (packet.header.cmd);
			handle (packet);
		}

		internal void Lost (GKWebSocket socket)
		{
			if (!paused) Notify (GKWebSocketErrors.CONNECTION_ERR, socket);
		}

		internal void Notify (GKWebSocketErrors state, GKWebSocket socket)
		{
			Facade.Instance.SendNotification (new NetErrorNotication (state, socket));
		}

		private GKWebSocket GetSocket (string srv)
		{
			if (updater == null) {
				var go = new GameObject ("GKNet");
				UnityEngine.Object.DontDestroyOnLoad (go);
				updater = go.AddComponent<GKNetUpdater> ();
			}
			GKWebSocket socket;
			if (!sockets.TryGetValue (srv, out socket)) {
				socket = new GKWebSocket (srv);
				sockets[srv] = socket;
			}
			return socket;
		}
	}
}
