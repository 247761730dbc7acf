namespace SELSAVIO.MVC
{
	/// <summary>
	/// Built anew and executed each time the notification it is registered for is sent.
	/// </summary>
	public class SimpleCommand : INotifier
	{
		public Facade Facade
		{
			get { return Facade.Instance; }
		}

		public virtual void Execute(INotification notification)
		{
		}

		public void SendNotification(INotification notification)
		{
			Facade.SendNotification(notification);
		}
	}
}
