using SELSAVIO.MVC;

namespace SELSAVIO.Net
{
	/// <summary>
	/// Tells the game about the network: a failed reply or a change of the link (state, with the
	/// socket to reconnect), or an alert for the loading screen (the AlertInfo is the body).
	/// </summary>
	public class NetErrorNotication : Notification
	{
		public const string NET_ERROR = "netErrorNotification";
		public const string LOADING_ALERT = "show_start_up_net_error";

		public int time;
		public GKWebSocketErrors state;
		public ServerPacket.Error error;
		public GKWebSocket socket;

		public NetErrorNotication (string name) : base(name, null)
		{
		}

		public NetErrorNotication (AlertInfo info, int time) : base(LOADING_ALERT, info)
		{
			this.time = time;
		}

		public NetErrorNotication (GKWebSocketErrors state, GKWebSocket socket, ServerPacket.Error error = null) : base(NET_ERROR, null)
		{
			this.state = state;
			this.socket = socket;
			this.error = error;
		}
	}
}
