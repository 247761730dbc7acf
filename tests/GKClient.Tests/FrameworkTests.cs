/*
 * Checks the MVC layer and the window frame on their own, without a game start. FrameworkTests
 * wires a command, two mediators with the same name and a proxy into the shared Facade, then sends
 * notifications through both of its send paths. FrameTests resets the engine and the facade in its
 * constructor. It then shows test_content in a window, switches content, goes back and closes, and
 * also runs the quick window, alert and toaster. Since Facade.Instance is shared, every test
 * clears the registrations first.
 */
using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using Xunit;

public class FrameworkTests
{
	class Cmd : SimpleCommand
	{
		public static List<string> Ran = new List<string>();
		/// <summary>
		/// Sends "after" from inside Execute, so the mediators hear "after" right after each "go".
		/// </summary>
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
		// Facade.Instance is shared, so earlier registrations are removed before the counts below
		// are taken.
		f.RemoveAllMediator(); f.RemoveAllCommand(); f.RemoveAllProxy();
		Cmd.Ran.Clear();
		// Registers a factory, which builds a new Cmd for each notification.
		f.RegisterCommand("go", () => new Cmd());
		Med first = new Med(1), second = new Med(2);
		f.RegisterMediator(first);
		f.RegisterMediator(second);
		f.RegisterProxy(new Proxy("P"));

		((INotifier)f).SendNotification(new DefaultNotication("go"));
		f.SendNotification(new Notification("go", null));
		Assert.Equal(new[] { "go", "go" }, Cmd.Ran);
		// Each send delivers "go" and then the command's "after", twice over.
		Assert.Equal(new[] { "go", "after", "go", "after" }, second.Heard);
		Assert.Same(second, f.RetrieveMediator("Med"));
		Assert.Equal("P", f.RetrieveProxy("P").ProxyName);

		f.RemoveMediator(second);
		// Removing the second mediator brings the first one back under "Med", so the earlier
		// registration had been kept.
		Assert.Same(first, f.RetrieveMediator("Med"));
		f.RemoveAllCommand(); f.RemoveAllMediator(); f.RemoveAllProxy();
		f.SendNotification(new DefaultNotication("go"));
		Assert.Equal(2, Cmd.Ran.Count);
		// After everything has been removed, the last send reaches no one: the counts stay at 2,
		// and at 4 for first, which heard both rounds.
		Assert.Equal(4, first.Heard.Count);
		Assert.Null(f.RetrieveMediator("Med"));
		Assert.Null(f.RetrieveProxy("P"));
	}
}

/// <summary>
/// The content id and the Register attribute are what let Show("…", "test_content") find this view
/// and create its mediator.
/// </summary>
[SELSAVIO.ContentID("test_content")]
[Register(typeof(TestContentMediator))]
[UnityEngine.RequireComponent(typeof(SELSAVIO.__RegisterMediator))]
public class TestContent : SELSAVIO.GKContent
{
	public UILabel lblName;
}

public class TestContentMediator : SELSAVIO.GKContentMediator
{
	public static List<object> Created = new List<object>();
	public TestContentMediator(object view) : base("TestContentMediator", view) { }
	/// <summary>
	/// Records the data and sets the title to "t" plus the data, so data 7 gives "t7".
	/// </summary>
	protected override void OnCreate(object data) { Created.Add(data); SetTitle("t" + data); }
}

public class FrameTests
{
	public FrameTests()
	{
		// Starts each test from an empty engine and facade, and clears the static Created list.
		UnityEngine.Engine.Reset();
		Facade.Instance.RemoveAllMediator();
		Facade.Instance.RemoveAllProxy();
		TestContentMediator.Created.Clear();
	}

	[Fact]
	public void WindowShowsContentsAndClosesWithTheirMediators()
	{
		// Opens window "w" with test_content, data 7 and a "popwindow" background.
		GKWindow w = GKFrameManager.Instance.Show("w", "test_content", 7, "popwindow");
		Mediator m = Facade.Instance.RetrieveMediator("TestContentMediator");
		TestContent view = (TestContent)m.ViewComponent;
		Assert.True(GKFrameManager.Instance.GKFrame.HasWindow("w"));
		Assert.Equal(new object[] { 7 }, TestContentMediator.Created);
		Assert.Same(w, view.window);
		Assert.Equal("t7", w.head.lblTitle.text);
		Assert.Equal("popwindow", w.bg.spriteName);

		// Showing an unknown content id still creates an object. It hides the test content and
		// clears the title.
		view.window.ShowContent("no_such_content", null);
		Assert.True(UnityEngine.GameObject.Find("no_such_content").activeSelf);
		Assert.False(view.gameObject.activeSelf);
		Assert.Equal("", w.head.title);
		EventDelegate.Execute(w.head.backButton.onClick);
		// Going back takes effect after one engine step. It removes the unknown content, restores
		// the view and title, and does not run OnCreate again.
		UnityEngine.Engine.Step();
		Assert.Null(UnityEngine.GameObject.Find("no_such_content"));
		Assert.True(view.gameObject.activeSelf);
		Assert.Equal("t7", w.head.title);
		Assert.Single(TestContentMediator.Created);

		view.window.CloseWindow();
		Assert.False(GKFrameManager.Instance.GKFrame.HasWindow("w"));
		// The content's mediator is removed only after a step that follows the close.
		UnityEngine.Engine.Step();
		Assert.Null(Facade.Instance.RetrieveMediator("TestContentMediator"));
	}

	[Fact]
	public void QuickWindowAlertAndToastShowAndClose()
	{
		int closed = 0, ok = 0;
		QuickWindow.instance.Show("test_content", 1, () => closed++);
		// Hide runs the close callback once.
		QuickWindow.instance.Hide();
		Assert.Equal(1, closed);

		// The error level shows the red mark and the cancel button. OK runs the callback and
		// closes the alert.
		GKAlert.Show("desc", "title", GKClient.ALERT_LEVEL.ERROR, 6, "yes", () => ok++);
		Alert alert = UnityEngine.Object.FindObjectOfType<Alert>();
		Assert.Equal("desc", alert.lblContent.text);
		Assert.True(alert.red.gameObject.activeSelf && alert.btnCanel.gameObject.activeSelf);
		EventDelegate.Execute(alert.btnOk.onClick);
		Assert.Equal(1, ok);
		Assert.False(GKFrameManager.Instance.GKFrame.HasWindow(GKAlert.ID));

		// The proxy has to be registered again because the constructor removed all proxies.
		Facade.Instance.RegisterProxy(new ToasterProxy());
		ToasterProxy.Instance.ShowToaster("hi", "ico");
		Assert.Equal("hi", UnityEngine.GameObject.Find("toaster").GetComponent<UILabel>().text);
		// The toaster is gone just past SHOW_TIME.
		UnityEngine.Engine.RunFor(ToasterProxy.SHOW_TIME + 0.1f);
		Assert.Null(UnityEngine.GameObject.Find("toaster"));
	}
}
