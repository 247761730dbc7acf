/*
 * Mediates the dragon dialog. On register it subscribes to six button events from the view, and on
 * removal it unsubscribes them before calling the base. OnCreate sets the title, fills the view
 * from DragonProxy's current dragon and restores the navigation window paper. Each handler passes
 * its action to a proxy or opens another content, and an "update_dragon_status" notification
 * refills the view. The view is always read through the View property, which casts whatever
 * ViewComponent holds at that moment.
 */
using UnityEngine;
using System.Collections.Generic;

using SELSAVIO.I18N;
using SELSAVIO.MVC;
using SELSAVIO;
using GKI18N = SELSAVIO.I18N.I18n;

public class DragonDialogViewMediator : GKContentMediator {
    
	public const string NAME = "DragonDialogViewMediator";
	public DragonDialogViewMediator(object viewComponent) 
	: base(NAME, viewComponent)
	{}

	public override void OnRegister()
	{	
		base.OnRegister();
        // Every += here has a matching -= in OnRemove; adding a handler in one place without the
        // other leaves the view calling into a removed mediator.
        View.OnCallDragonHandler += OnCallDragon;
        View.OnTravalHandler += OnTravalDragon;
        View.OnStrokeHandler += OnStrokeHandler;
        View.OnFeedHandler += OnFeedHandler;
        View.OnTalkHandler += OnTalkHandler;
        View.OnOpenDragonPropHandler += OnOpenDragonPropHandler;
	}
	

	public override void OnRemove()
	{
        View.OnCallDragonHandler -= OnCallDragon;
        View.OnTravalHandler -= OnTravalDragon;
        View.OnStrokeHandler -= OnStrokeHandler;
        View.OnFeedHandler -= OnFeedHandler;
        View.OnTalkHandler -= OnTalkHandler;
        View.OnOpenDragonPropHandler -= OnOpenDragonPropHandler;
		
		base.OnRemove();
	}

    protected override void OnCreate(object data) {
        SetTitle(GKI18N.T("dialogs.dragon.title"));
        View.SetData(DragonProxy.Instance.Dragon);
        Utils.resumeHNavigationWindowPaper(View.window);
    }

    private void OnCallDragon(DragonVO dragon)
	{
		View.window.CloseWindow();
		PaymentProxy.Instance.OpenDragonGift();
	}

    private void OnTravalDragon(DragonVO dragon) {
        DragonProxy.Instance.OpenDragonTraval();
    }

    private void OnStrokeHandler(DragonVO dragon) {
        // The view can be gone by the time this callback runs, hence the null check. When it runs,
        // a red heart effect flies from the stroke button to the parent of the love title label.
        DragonProxy.Instance.Stroke(() => {
            if (View != null) {
				var from = View.btnStroke.transform.position;
				var to = View.lblLoveTitle.transform.parent.position;
				Utils.collectionLove(from, to, "red_heart");
            }
        });
    }

    private void OnFeedHandler(DragonVO dragon) {
        // The first callback refreshes the view and hides the quick window once love is full. The
        // second lets the item data ask whether love is already full. Both read
        // DragonProxy.Instance.Dragon, not the dragon argument.
        var data = ItemProxy.Instance.getAddDragonLoveData(dragon, () => {
            if (View != null && View.gameObject != null) {
                View.SetData(DragonProxy.Instance.Dragon);
                if (DragonProxy.Instance.Dragon.LoveFull) {
                    QuickWindow.instance.Hide();
                }
            }
        }, () => {
                return DragonProxy.Instance.Dragon.LoveFull;
        });

        QuickWindow.instance.Show("getanduse_item_content", data);
    }

    private void OnTalkHandler(DragonVO dragon) {
        // Same pattern as stroking, but the hearts start at the talk button.
        DragonProxy.Instance.Talk(() => {
            if (View != null) {
				var from = View.btnTalkTime.transform.position;
				var to = View.lblLoveTitle.transform.parent.transform.position;
				Utils.collectionLove(from, to, "red_heart");
            }
        });
    }

    private void OnOpenDragonPropHandler(DragonVO dragon, DRAGON_PROP propType) {
        View.window.ShowContent("dragon_prop_content", new Dictionary<string, object>{
            {"dragon", dragon},
            {"type", propType}
        });
    }

	/// <summary>
	/// Only one notification is mapped; a new key here is how the mediator reacts to another event.
	/// </summary>
	public override System.Collections.Generic.IDictionary<string, System.Action<SELSAVIO.MVC.INotification>> ListNotificationInterests()
	{
		return new System.Collections.Generic.Dictionary<string, System.Action<SELSAVIO.MVC.INotification>>{ 
			{"update_dragon_status", UpdateData}
		};
	}

    void UpdateData(SELSAVIO.MVC.INotification noti) {
        View.SetData(DragonProxy.Instance.Dragon);
    }
	
	public new DragonDialog View {
		get {
			return this.ViewComponent as DragonDialog;
		}
	}
}
