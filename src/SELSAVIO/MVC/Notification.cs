/*
 * A notification is a name and an optional body, null unless given, fixed at construction because
 * both setters are private.
 */
namespace SELSAVIO.MVC
{
	public class Notification : INotification
	{
		public Notification(string name, object body = null)
		{
			Name = name;
			Body = body;
		}

		public string Name { get; private set; }

		public object Body { get; private set; }
	}
}
