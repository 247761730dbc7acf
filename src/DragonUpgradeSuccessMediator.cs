/*
 * Mediator for the dragon upgrade success dialog. It takes the DragonVO passed at creation, sets a
 * localized title that includes the dragon's type name, and hands the dragon to the view. It
 * listens for no notifications.
 */
using System;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.I18N;
using SELSAVIO.MVC;

public class DragonUpgradeSuccessMediator : GKContentMediator
{
    public const String NAME = "DragonUpgradeSuccessMediator";

    public DragonUpgradeSuccessMediator(Object viewComponent)
        : base(NAME, viewComponent)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    /// <summary>
    /// dragon is null if data is not a DragonVO, and the next lines then throw.
    /// </summary>
    protected override void OnCreate(object data)
    {
        DragonVO dragon = data as DragonVO;

        Dictionary<string, object> param = new Dictionary<string, object>();
        param["dragontype"] = dragon.DragonTypeName;
        SetTitle(I18n.T("dialogs.dragonupgrade.title", param));

        // This is the view's SetData, called through the property below, and not a static call.
        DragonUpgradeSuccess.SetData(dragon);
    }

    public override IDictionary<string, Action<INotification>> ListNotificationInterests()
    {
        return new Dictionary<string, Action<INotification>>();
    }

    public DragonUpgradeSuccess DragonUpgradeSuccess
    {
        get
        {
            // Returns null when the view component is not a DragonUpgradeSuccess.
            return ViewComponent as DragonUpgradeSuccess;
        }
    }
}
