/// <summary>
/// 龙操作请求的动作编号 sent with an item; the same numbers as DRAGON_ACTION.
/// </summary>
public enum DragonRequestActionConstants
{
    FEEDED_APP = DRAGON_ACTION.FEED,
    APP_EQUIP_COMBINE = DRAGON_ACTION.USE_EXP_INVENTORY,
}
