/*
 * Links the map dialog to march preparation: on register it subscribes to the view's attack event,
 * and on creation it passes the data to the view. When attack fires, it looks for a march worker
 * whose status is 0 or that is finished. If one exists, it builds a march line from the player's
 * city to the target cell and hides the dialog; otherwise nothing happens.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;
using SELSAVIO.I18N;

public class MapDialogMediator : GKContentMediator
{
	new public const string NAME = "MapDialogMediator";

	public MapDialogMediator (object viewComponent)
        : base (NAME, viewComponent)
	{
	}

	public override void OnRegister ()
	{
		base.OnRegister ();
		
		MapDialog.OnAttackHandler += OnAttackHandler;
	}

	private void OnAttackHandler (GKClient.MapCellVO targetCell)
	{
		List<GKClient.Worker> marchWorkers = CityProxy.Instance.GetWorkers (WorkerType.MARCH);
		GKClient.Worker worker = marchWorkers.Find (w => (w.status == 0 || w.IsFinish));
		if (worker != null) {
			GKClient.MarchLineVO marchLine = new GKClient.MarchLineVO ();
			MapCoord currpos = new MapCoord (CityProxy.Instance.City.xCoord, CityProxy.Instance.City.yCoord);
			MapCoord tarpos = new MapCoord (targetCell.localX, targetCell.localY);
			// The path result is read as start, corner and end points at indices 0, 1 and 2, so it
			// must contain at least three coordinates.
			List<MapCoord> coords = GKClient.MapVO.FindPath (currpos, tarpos);
			marchLine.startX = coords [0].x;
			marchLine.startY = coords [0].y;
			marchLine.cornerX = coords [1].x;
			marchLine.cornerY = coords [1].y;
			marchLine.endX = coords [2].x;
			marchLine.endY = coords [2].y;
			marchLine.avatar = PlayerProxy.Instance.Avatar;
			GKFrameManager.Instance.Hide ("map_dialog");
		}
        
	}

	public override void OnRemove ()
	{            
		base.OnRemove ();
	}
    
	protected override void OnCreate (object data)
	{
		base.OnCreate (data);
		this.MapDialog.SetData (data);
	}

	/// <summary>
	/// Lists the notification interests.
	/// </summary>
	/// <returns>The notification interests.</returns>
	override public IDictionary<string, Action<INotification>> ListNotificationInterests ()
	{
		return new Dictionary<string, Action<INotification>> ();
	}

	public MapDialog MapDialog {
		get {
			return (ViewComponent as MapDialog);
		}
	}
}
