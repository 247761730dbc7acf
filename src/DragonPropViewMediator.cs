using System;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;

/// <summary>
/// Hands the dragon and the page to open to DragonPropView, refreshes its evolve page on
/// "update_dragon_status", and shows the level-up window on "open_dragon_upgradelevel" (a level
/// won while this window is open).
/// </summary>
public class DragonPropViewMediator : GKContentMediator
{
	public const string NAME = "DragonPropViewMediator";

	public DragonPropViewMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	public DragonPropView View
	{
		get { return ViewComponent as DragonPropView; }
	}

	protected override void OnCreate(object data)
	{
		Dictionary<string, object> param = data as Dictionary<string, object>;
		SetTitle(SELSAVIO.I18N.I18n.T("dialogs.dragon.title"));
		View.SetData(param["dragon"] as DragonVO, (DRAGON_PROP)param["type"]);
		Utils.setHNavigationWindowPaper(View.window);
	}

	public override IDictionary<string, Action<INotification>> ListNotificationInterests()
	{
		return new Dictionary<string, Action<INotification>> {
			{"update_dragon_status", noti => View.UpdateData()},
			{"open_dragon_upgradelevel", noti => DragonProxy.Instance.OpenDragonUpgradeLevel(DragonProxy.Instance.Dragon)}
		};
	}
}
