using SELSAVIO.MVC;

namespace SELSAVIO.Net
{
	/// <summary>
	/// Tells the game about the network: a failed reply or a change of the link (state, with the
	/// socket to reconnect).
	/// </summary>
	public class NetErrorNotication : Notification
	{
		public const string NET_ERROR = "netErrorNotification";

		public int time;
		public GKWebSocketErrors state;
		public ServerPacket.Error error;
		public GKWebSocket socket;

		public NetErrorNotication (string name) : base(name, null)
		{
		}

		public NetErrorNotication (GKWebSocketErrors state, GKWebSocket socket, ServerPacket.Error error = null) : base(NET_ERROR, null)
		{
			this.state = state;
			this.socket = socket;
			this.error = error;
		}
	}
}
