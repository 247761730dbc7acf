/*
 * Sets up the material tab screen from the ItemVO it is given and opens the break-down tab at once
 * for an item already at CommonConstants.MAX_QUALITY, which StorageBoxItem never marks as
 * combinable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;
using GKClient;

public class MaterialsTabViewMediator : GKContentMediator
{
	public new const string NAME = "MaterialsTabViewMediator";

	public MaterialsTabViewMediator (object viewComponent)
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
		materialsTabView.initData (data);
        Utils.setHNavigationWindowPaper(materialsTabView.window);

        // Data must be an ItemVO here; initData has already opened the combine tab, and the jump
        // then replaces it.
        ItemVO vo = (ItemVO)data;

        if (vo.quality==CommonConstants.MAX_QUALITY)
        {
            materialsTabView.JumpToDecomposeTab();
        }
        
	}

    public override IDictionary<string, Action<SELSAVIO.MVC.INotification>> ListNotificationInterests()
    {
        var dic = new Dictionary<string, Action<SELSAVIO.MVC.INotification>>();
        return dic;
    }

    public MaterialsTabView materialsTabView { get { return ViewComponent as MaterialsTabView; } }
}
