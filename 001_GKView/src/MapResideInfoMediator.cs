using UnityEngine;
using System;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;

/// <summary>
/// Shows the players stationed on a tile (data: a MapResideVO) and the troops of the one picked.
/// </summary>
public class MapResideInfoMediator : GKContentMediator
{
	new public const string NAME = "MapResideInfoMediator";

	public MapResideInfoMediator (System.Object viewComponent)
        : base (NAME, viewComponent)
	{
	}

	protected override void OnCreate (object data)
	{
		MapResideInfo.UpdateData (data as GKView.MapResideVO);
	}

	override public IDictionary<string, Action<INotification>> ListNotificationInterests ()
	{
		return new Dictionary<string, Action<INotification>> ();
	}

	public MapResideInfo MapResideInfo {
		get {
			return (ViewComponent as MapResideInfo);
		}
	}
}
