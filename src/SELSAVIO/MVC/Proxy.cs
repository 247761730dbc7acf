namespace SELSAVIO.MVC
{
	/// <summary>
	/// Holds data and services; found by its name through Facade.RetrieveProxy.
	/// </summary>
	public class Proxy : INotifier
	{
		public const string NAME = "Proxy";

		public Proxy(string name, object data = null)
		{
			ProxyName = name;
			Data = data;
		}

		public string ProxyName { get; private set; }

		public object Data { get; set; }

		public Facade Facade
		{
			get { return Facade.Instance; }
		}

		public virtual void OnRegister()
		{
		}

		public virtual void OnRemove()
		{
		}

		public void SendNotification(INotification notification)
		{
			Facade.SendNotification(notification);
		}
	}
}
