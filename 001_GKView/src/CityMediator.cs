using System;
using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// Switches the city view: on when the city is to show, off under the cloud cover when the map
/// takes its place (the cover's callback then goes on).
/// </summary>
public class CityMediator : Mediator
{
	public new const string NAME = "CityMediator";

	public CityMediator (object viewComponent) : base (NAME, viewComponent)
	{
	}

	private City City {
		get { return ViewComponent as City; }
	}

	public override IDictionary<string, Action<INotification>> ListNotificationInterests ()
	{
		Dictionary<string, Action<INotification>> dict = new Dictionary<string, Action<INotification>> ();
		dict.Add ("showCityNotification", ShowCity);
		dict.Add ("hideCityNotification", HideCity);
		return dict;
	}

	private void ShowCity (INotification obj)
	{
		City.gameObject.SetActive (true);
	}

	private void HideCity (INotification obj)
	{
		CloudNotication notify = obj as CloudNotication;
		City.gameObject.SetActive (false);
		if (notify.callback != null) {
			notify.callback ();
		}
	}
}
