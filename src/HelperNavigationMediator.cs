/*
 * Mediator for the buff dialog. On create it sets the title, builds the tab pages through initData
 * and applies the navigation window paper, which HelperNavigation.OnDisable later resumes. It
 * registers no notification interests.
 */
using System;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;
using UnityEngine;


public class HelperNavigationMediator : GKContentMediator
{
	#region

    public const string NAME = "HelperNavigationMediator";
	#endregion

    public HelperNavigationMediator(object viewComponent)
        : base(NAME, viewComponent)
    {
    }
	
	public HelperNavigation HelperNavigation
	{
		get { return ViewComponent as HelperNavigation; }
	}
	
	// Override
	public override void OnRegister()
    {
        base.OnRegister();
    }
	
    public override void OnRemove()
    {
        base.OnRemove();
    }

    protected override void OnCreate(object data)
    {
		
		// The title and pages are set up only here, so the view stays empty until OnCreate has
		// run.
		SetTitle(SELSAVIO.I18N.I18n.T("common.buff")); 
        this.HelperNavigation.initData();
		Utils.setHNavigationWindowPaper(this.HelperNavigation.window);
		
    }

    
    public override IDictionary<string, Action<INotification>> ListNotificationInterests()
    {
        Dictionary<string, Action<INotification>> dict = new Dictionary<string, Action<INotification>>();

        return dict;
    }
	
}
