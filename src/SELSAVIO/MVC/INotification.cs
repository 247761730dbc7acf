namespace SELSAVIO.MVC
{
	/// <summary>
	/// A message sent through the Facade: its Name picks the listeners, its Body is optional data.
	/// </summary>
	public interface INotification
	{
		string Name { get; }
		object Body { get; }
	}
}
