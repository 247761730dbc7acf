namespace SELSAVIO.Net
{
	/// <summary>
	/// A reply from the server: the header of the request it answers, with succ, then the body or
	/// the error.
	/// </summary>
	public class ServerPacket
	{
		public Header header;
		public object body;
		public Error error;

		public class Header
		{
			public int no;
			public int cmd;
			public bool succ;
		}

		/// <summary>
		/// error_type is the alert level; the message doubles as a localisation key; args carry
		/// the error's values (a ban's end time).
		/// </summary>
		public class Error
		{
			public int error_no;
			public string error_msg;
			public int error_type;
			public System.Collections.Generic.Dictionary<string, object> args;

			public string errStr
			{
				get{ return error_msg; }
			}
		}
	}
}
