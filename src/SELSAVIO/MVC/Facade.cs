/*
 * Keeps proxies by name, command factories by notification name, and mediators in registration
 * order, each with the handler map it gave when registered. SendNotification walks a snapshot of
 * the mediator list, calls the handler matching the notification's name, then builds a new command
 * from the matching factory and executes it. The single instance is created on first access.
 */
using System;
using System.Collections.Generic;

namespace SELSAVIO.MVC
{
	/// <summary>
	/// The one registry of proxies, commands and mediators. A notification goes to every
	/// registered mediator that lists its name, then to the command registered under that name.
	/// Several mediators may share a name; RetrieveMediator gives the one registered last.
	/// </summary>
	public class Facade : INotifier
	{
		private static Facade instance;

		public static Facade Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new Facade();
				}
				return instance;
			}
		}

		private readonly Dictionary<string, Proxy> proxies = new Dictionary<string, Proxy>();
		private readonly Dictionary<string, Func<SimpleCommand>> commands = new Dictionary<string, Func<SimpleCommand>>();
		private readonly List<Mediator> mediators = new List<Mediator>();
		private readonly Dictionary<Mediator, IDictionary<string, Action<INotification>>> interests = new Dictionary<Mediator, IDictionary<string, Action<INotification>>>();

		public void RegisterProxy(Proxy proxy)
		{
			// A proxy registered under a taken name replaces the earlier one; OnRegister runs
			// after the proxy can already be retrieved.
			proxies[proxy.ProxyName] = proxy;
			proxy.OnRegister();
		}

		public Proxy RetrieveProxy(string name)
		{
			Proxy proxy;
			proxies.TryGetValue(name, out proxy);
			return proxy;
		}

		public Proxy RemoveProxy(string name)
		{
			Proxy proxy = RetrieveProxy(name);
			if (proxy != null)
			{
				proxies.Remove(name);
				proxy.OnRemove();
			}
			return proxy;
		}

		public void RemoveAllProxy()
		{
			// OnRemove runs on a copy after clearing, so a callback finds no proxy left.
			List<Proxy> all = new List<Proxy>(proxies.Values);
			proxies.Clear();
			foreach (Proxy proxy in all)
			{
				proxy.OnRemove();
			}
		}

		public void RegisterCommand(string name, Func<SimpleCommand> factory)
		{
			commands[name] = factory;
		}

		public void RemoveAllCommand()
		{
			commands.Clear();
		}

		public void RegisterMediator(Mediator mediator)
		{
			mediators.Add(mediator);
			// Registering the same mediator twice puts it in the list twice, so it hears each
			// notification twice.
			interests[mediator] = mediator.ListNotificationInterests();
			mediator.OnRegister();
		}

		public Mediator RetrieveMediator(string name)
		{
			return mediators.FindLast(m => m.MediatorName == name);
		}

		public void RemoveMediator(Mediator mediator)
		{
			if (mediators.Remove(mediator))
			{
				interests.Remove(mediator);
				mediator.OnRemove();
			}
		}

		public void RemoveAllMediator()
		{
			// Iterates a copy because RemoveMediator shrinks the list.
			foreach (Mediator mediator in mediators.ToArray())
			{
				RemoveMediator(mediator);
			}
		}

		public void SendNotification(INotification notification)
		{
			// A handler may register or remove mediators; one removed meanwhile hears nothing more.
			foreach (Mediator mediator in mediators.ToArray())
			{
				IDictionary<string, Action<INotification>> handlers;
				Action<INotification> handler;
				// The interests lookup fails for a mediator removed by an earlier handler in this
				// send, so it is skipped.
				if (interests.TryGetValue(mediator, out handlers) && handlers.TryGetValue(notification.Name, out handler))
				{
					handler(notification);
				}
			}
			Func<SimpleCommand> factory;
			if (commands.TryGetValue(notification.Name, out factory))
			{
				// The command runs after every mediator has handled the notification.
				factory().Execute(notification);
			}
		}
	}
}
