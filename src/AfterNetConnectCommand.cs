/*
 * Binds each notification name used by the loading sequence to a lambda that builds its command,
 * so that later SendNotification calls with those names reach a command. Nothing is sent here. The
 * shown commands chain onward by sending the next name themselves: GDSCommand ends with
 * initBuildingNotification, GdsItemCommand with playerItemNotification and GdsBuffCommand with
 * playerBuffNotification. All these bindings therefore have to exist before the first of those
 * notifications goes out.
 */
using SELSAVIO.MVC;

public class AfterNetConnectCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        // Each name string must match exactly the one the sending command passes to
        // DefaultNotication, such as loadGDSNotification here.
        Facade.RegisterCommand("loadGDSNotification", () => { return new GDSCommand(); });//加载GDS
        Facade.RegisterCommand("initBuildingNotification", () => { return new InitBuildingCommand(); });//初始化Building
        Facade.RegisterCommand("gdsItemNotification", () => { return new GdsItemCommand(); });//初始化Item(GdsItem)
        Facade.RegisterCommand("playerItemNotification", () => { return new PlayerItemCommand(); });//初始化Item(PlayerItem)
        Facade.RegisterCommand("gdsBuffNotification", () => { return new GdsBuffCommand(); });//初始化Buff（GdsBuff）
        Facade.RegisterCommand("playerBuffNotification", () => { return new PlayerBuffCommand(); });//初始化Buff (PlayerBuff)
        Facade.RegisterCommand("initStoreNotification", () => { return new InitStoreCommand(); });//初始化商店
        Facade.RegisterCommand("gdsPurchaseNotification", () => { return new InitPurchaseCommand(); });//初始化充值商城
        Facade.RegisterCommand("initIapListNotification", () => { return new InitIaplistCommand(); });//卖装备页面需求数据
        Facade.RegisterCommand("gdsSkillNotification", () => { return new GdsSkillCommand(); });//初始化Skill（GdsSkill）
        Facade.RegisterCommand("playerSkillNotification", () => { return new PlayerSkillCommand(); });// 初始化Skill (PlayerSkill)
        Facade.RegisterCommand("gdsAllianceResearchNotification", () => { return new GdsAllianceResearchCommand(); });//初始化军团研究
        Facade.RegisterCommand("gdsResearchNotification", () => { return new GdsResearchCommand(); });//初始化研究
        Facade.RegisterCommand("initResearchNotification", () => { return new InitResearchCommand(); });//初始化研究
        Facade.RegisterCommand("initHospitalNotification", () => { return new InitHospitalCommand(); });//Load hospital data to save memory
        Facade.RegisterCommand("initTaskNotification", () => { return new InitTaskCommand(); });//初始化任务
		Facade.RegisterCommand("initAllianceTaskNotification", () => { return new InitAllianceTaskCommand(); });//初始化军团任务
        Facade.RegisterCommand("initPersonalTaskNotification", () => { return new InitPersonalTaskCommand(); });//初始化个人任务
        Facade.RegisterCommand("initVipTaskNotification", () => { return new InitVipTaskCommand(); });//初始化Vip任务
        
        // mainGameNotification is bound like the rest. Its place in this list does not decide when
        // it runs; only the notification sent later does.
        Facade.RegisterCommand("mainGameNotification", () => { return new MainGameCommand(); });//进入主游戏
    }
}
