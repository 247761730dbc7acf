namespace SELSAVIO.Net
{
	/// <summary>
	/// The state a net-error notification carries: a failed reply, a lost link, or a step of the
	/// reconnect.
	/// </summary>
	public enum GKWebSocketErrors
	{
		SVR_ERROR,
		CONNECTION_ERR,
		HEART_BEAT_TIMEOUT,
		STATE_CONNECTING,
		STATE_CONNECTED,
		CONNECTION_RE_CONNECTED_MAX,
		CONNECTION_RE_CONNECTED,
	}
}
