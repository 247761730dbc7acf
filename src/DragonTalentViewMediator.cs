/*
 * Mediator for the dragon talent page. On register it attaches the use and goto handlers to the
 * view, on create it loads the dragon from DragonProxy and fills the view, and it refreshes the
 * view on update_dragon_status. Use sends the talent and dragon ids to DragonProxy. Goto depends
 * on the dragon's state: a toast if it is not open, hatching or the dragon dialog while it is an
 * egg or preparing, and otherwise the dragon property dialog on its talent section.
 */
using System;
using SELSAVIO;
using SELSAVIO.MVC;
using System.Collections.Generic;

public class DragonTalentViewMediator : GKContentMediator
{

#region
    public const string NAME = "DragonTalentViewMediator";
    /// <summary>
    /// Set in OnCreate; the handlers and UpdateData read it, so they rely on OnCreate having run.
    /// </summary>
    private DragonVO dragon;
#endregion

    public DragonTalentViewMediator(object viewComponent)
        : base(NAME, viewComponent)
    {
    }

    public DragonTalentView DragonTalentView
    {
        get { return ViewComponent as DragonTalentView; }
    }

    #region implemented abstract members of Mediator
    public override void OnRegister()
    {
        base.OnRegister();
        this.DragonTalentView.OnUseTalentHandler += UseTalentHandler;
		this.DragonTalentView.OnGotoTalentHandler += GotoTalentHander;
    }

    public override void OnRemove()
    {
        // Detaches the handlers before the base removal, reversing the order used in OnRegister.
        this.DragonTalentView.OnUseTalentHandler -= UseTalentHandler;
		this.DragonTalentView.OnGotoTalentHandler -= GotoTalentHander;
        base.OnRemove();
    }

    protected override void OnCreate(object data)
    {
        this.dragon = DragonProxy.Instance.Dragon;
        this.DragonTalentView.UpdateData(this.dragon);
    }
    #endregion

    private void UseTalentHandler(DragonTalentVO vo)
    {
		DragonProxy.Instance.UseDragonTalent(vo.talent_id, dragon.id, 0);
    }
	
	private void GotoTalentHander(DragonTalentVO vo)
	{
		if(this.dragon.IsNotOpen)
		{
			ToasterProxy.Instance.ShowToaster(SELSAVIO.I18N.I18n.T("toaster.dragonopen.tip"), "common_tanhao");
		}
		else if(this.dragon.IsEgg || this.dragon.IsPrePare)
		{
			if(this.dragon.HasBornTime)
			{
				// The callback passed to OpenDragonEgg sends update_dragon_gift.
				DragonProxy.Instance.OpenDragonEgg(()=>{
					this.SendNotification(new DefaultNotication("update_dragon_gift"));
				});
			}
			else
			{
				// The buff dialog is closed before the dragon dialog opens.
				GKFrameManager.Instance.Hide("playerbuffdialog");
				DragonProxy.Instance.OpenDragonDialog();
			}
		}
		else
		{
			OpenDragonPropDialog(vo);
		}
	}
	
	
	private void GotoDragonBuilding()
	{
		GKFrameManager.Instance.Hide("playerbuffdialog");
	}

    private void OpenDragonPropDialog(DragonTalentVO vo)
    {
        // Opens the property dialog on its talent section for the talent's dragon, then closes the
        // buff dialog behind it.
        GKFrameManager.Instance.Show("dragon_prop_dialog", 
							  "dragon_prop_content", 
							  new Dictionary<string, object> {{"dragon", vo.dragon}, {"type", DRAGON_PROP.TALENT}}, 
							  "popbigwindow"); 
		GKFrameManager.Instance.Hide("playerbuffdialog");
    }

    public override IDictionary<string, Action<INotification>> ListNotificationInterests()
    {
        Dictionary<string, Action<INotification>> dict = new Dictionary<string, Action<INotification>>();
        dict.Add("update_dragon_status", UpdateData);
        return dict;
    }

    private void UpdateData(INotification noti)
    {
        // Redraws with the dragon stored in OnCreate rather than fetching it from DragonProxy
        // again.
        this.DragonTalentView.UpdateData(this.dragon);
    }

}
