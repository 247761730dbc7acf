/*
 * Links the skill upgrade view to DragonProxy. OnCreate reads the dragon and skill from the
 * creation data, titles the window, renders the view and sends a notification to hide the stage
 * upgrading effect. Upgrade clicks go to DragonProxy.UpgradeSkillStar, and each
 * "update_dragon_status" notification re-renders the view with the stored dragon and skill.
 */
using UnityEngine;
using SELSAVIO;
using SELSAVIO.MVC;
using GKClient;
using GKServer;
using System.Collections.Generic;

public class DragonUpgradeSkillMediator : GKContentMediator
{

  public new const string NAME = "DragonUpgradeSkillMediator";
  private DragonVO dragon;
  private DragonSkill skill;
  
  public DragonUpgradeSkillMediator(object viewComponent)
    : base(DragonUpgradeSkillMediator.NAME, viewComponent)
  {
  }

  public override void OnRegister()
  {
    base.OnRegister();
    // Subscribes after base.OnRegister and unsubscribes before base.OnRemove, so the handler is
    // attached only while the mediator is registered.
    DragonUpgradeSkill.UpgradeSkillHandler += UpgradeSkillHandler;
  }
  
  public override void OnRemove()
  {
    DragonUpgradeSkill.UpgradeSkillHandler -= UpgradeSkillHandler;
    base.OnRemove();
  }

  public DragonUpgradeSkill DragonUpgradeSkill
  {
    get
    {
      return ViewComponent as DragonUpgradeSkill;
    }
  }

  protected override void OnCreate(System.Object data)
  {
    // The data must be a dictionary with "dragon" and "skill" keys; a missing key makes the
    // indexer throw.
    Dictionary<string, object> param = data as Dictionary<string, object>;
    dragon = param["dragon"] as DragonVO;
    skill = param["skill"] as DragonSkill;
    SetTitle(skill.name);
    DragonUpgradeSkill.SetData(skill, dragon);
    
    this.SendNotification(new DefaultNotication("hide_dragon_stagetupgrading_effect"));
  }

  void UpgradeSkillHandler(int skillId, long dragonId)
  {
    DragonProxy.Instance.UpgradeSkillStar(skillId, dragonId);
  }

  public override IDictionary<string, System.Action<SELSAVIO.MVC.INotification>> ListNotificationInterests()
  {
    Dictionary<string, System.Action<SELSAVIO.MVC.INotification>> notiDic = new Dictionary<string, System.Action<SELSAVIO.MVC.INotification>>();
    notiDic.Add("update_dragon_status", UpdateData);
    return notiDic;
  }

  void UpdateData(SELSAVIO.MVC.INotification noti)
  {
    // Reuses the skill and dragon objects saved in OnCreate instead of fetching them again.
    if (DragonUpgradeSkill == null) return;
    DragonUpgradeSkill.SetData(skill, dragon);
  }
}
