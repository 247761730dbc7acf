using System;
using System.Collections.Generic;

namespace SELSAVIO.MVC
{
	/// <summary>
	/// Joins a view to the rest of the program. ListNotificationInterests maps each notification
	/// name the mediator hears to its handler; it is read once, when the mediator is registered.
	/// </summary>
	public class Mediator : INotifier
	{
		public const string NAME = "Mediator";

		public Mediator(string name, object viewComponent)
		{
			MediatorName = name;
			ViewComponent = viewComponent;
		}

		public string MediatorName { get; private set; }

		public object ViewComponent { get; set; }

		public Facade Facade
		{
			get { return Facade.Instance; }
		}

		public virtual IDictionary<string, Action<INotification>> ListNotificationInterests()
		{
			return new Dictionary<string, Action<INotification>>();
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
