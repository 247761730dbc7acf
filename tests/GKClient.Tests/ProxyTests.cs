using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

// The proxies that hold the player's state, seeded and read as the game does.
public class ProxyTests
{
	class Listener : Mediator
	{
		public List<string> Heard = new List<string>();
		public Listener(params string[] names) : base("Listener", null)
		{
			foreach (string n in names) interests[n] = x => Heard.Add(x.Name);
		}
		readonly Dictionary<string, Action<INotification>> interests = new Dictionary<string, Action<INotification>>();
		public override IDictionary<string, Action<INotification>> ListNotificationInterests() { return interests; }
	}

	static Listener Fresh(params string[] names)
	{
		Engine.Reset();
		Facade f = Facade.Instance;
		f.RemoveAllMediator(); f.RemoveAllCommand(); f.RemoveAllProxy();
		Listener l = new Listener(names);
		f.RegisterMediator(l);
		return l;
	}

	[Fact]
	public void AccountResetForgetsTheAccountButNotTheDevice()
	{
		Fresh();
		string device = AccountProxy.MobileID;
		AccountProxy.UserID = 42;
		AccountProxy.OrgMobileID = "first-phone";
		AccountProxy.ResetAccountInfo();
		Assert.Equal(0, AccountProxy.UserID);
		Assert.Equal("", AccountProxy.OrgMobileID);
		Assert.Equal(device, AccountProxy.MobileID);
		Assert.NotEmpty(device);
	}

	[Fact]
	public void BroadcastQueuesItsTextAndMenuHidesThroughTheirNotifications()
	{
		Listener l = Fresh("broadcast_change", "hideMenuListNotification");
		Facade.Instance.RegisterProxy(new BroadcastProxy());
		Facade.Instance.RegisterProxy(new CircleMenuProxy());
		BroadcastProxy.Instance.ParseBroadcast("broadcast.king", null);
		CircleMenuProxy.Instance.HideMenu();
		Assert.Equal("@@broadcast.king", BroadcastProxy.Instance.broadcasts.Dequeue());
		Assert.Equal(new[] { "broadcast_change", "hideMenuListNotification" }, l.Heard);
	}
}
