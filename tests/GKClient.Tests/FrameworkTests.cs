using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using Xunit;

public class FrameworkTests
{
	class Cmd : SimpleCommand
	{
		public static List<string> Ran = new List<string>();
		public override void Execute(INotification n) { Ran.Add(n.Name); SendNotification(new DefaultNotication("after")); }
	}

	class Med : Mediator
	{
		public List<string> Heard = new List<string>();
		public Med(object view) : base("Med", view) { }
		public override IDictionary<string, Action<INotification>> ListNotificationInterests()
		{
			return new Dictionary<string, Action<INotification>> { { "go", n => Heard.Add(n.Name) }, { "after", n => Heard.Add(n.Name) } };
		}
	}

	[Fact]
	public void CommandsMediatorsAndProxiesMeetThroughTheFacade()
	{
		Facade f = Facade.Instance;
		f.RemoveAllMediator(); f.RemoveAllCommand(); f.RemoveAllProxy();
		Cmd.Ran.Clear();
		f.RegisterCommand("go", () => new Cmd());
		Med first = new Med(1), second = new Med(2);
		f.RegisterMediator(first);
		f.RegisterMediator(second);
		f.RegisterProxy(new Proxy("P"));

		((INotifier)f).SendNotification(new DefaultNotication("go"));
		f.SendNotification(new Notification("go", null));
		Assert.Equal(new[] { "go", "go" }, Cmd.Ran);
		Assert.Equal(new[] { "go", "after", "go", "after" }, second.Heard);
		Assert.Same(second, f.RetrieveMediator("Med"));
		Assert.Equal("P", f.RetrieveProxy("P").ProxyName);

		f.RemoveMediator(second);
		Assert.Same(first, f.RetrieveMediator("Med"));
		f.RemoveAllCommand(); f.RemoveAllMediator(); f.RemoveAllProxy();
		f.SendNotification(new DefaultNotication("go"));
		Assert.Equal(2, Cmd.Ran.Count);
		Assert.Equal(4, first.Heard.Count);
		Assert.Null(f.RetrieveMediator("Med"));
		Assert.Null(f.RetrieveProxy("P"));
	}
}
