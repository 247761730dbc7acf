/*
 * Mediates the resource alert popup: on creation it casts the data to a map cell, sets a localized
 * details title and passes the cell to the view's SetData, while register and remove only defer to
 * the base class.
 */
using UnityEngine;
using SELSAVIO;
using SELSAVIO.MVC;

public class FTEMonsterResAlertMediator : GKContentMediator
{
	new public const string NAME = "FTEMonsterResAlertMediator";

	public FTEMonsterResAlertMediator (System.Object viewComponent)
		: base (NAME, viewComponent)
	{

	}

	public override void OnRegister ()
	{
		base.OnRegister ();
	}

	public override void OnRemove ()
	{            
		base.OnRemove ();
	}

	protected override void OnCreate (object data)
	{
		GKClient.MapCellVO mapCell = data as GKClient.MapCellVO;

		SetTitle (SELSAVIO.I18N.I18n.T ("common.details"));

		this.FTEMonsterResAlert.SetData(mapCell);
	}


	private FTEMonsterResAlert FTEMonsterResAlert {
		get {
			return (ViewComponent as FTEMonsterResAlert);
		}
	}
}
