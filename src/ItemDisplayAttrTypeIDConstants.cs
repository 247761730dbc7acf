/// <summary>
/// 道具显示属性 (ItemVO.display_attr); the same numbers as ITEM_DISPLAY_ATTR.
/// </summary>
public enum ItemDisplayAttrTypeIDConstants
{
    NORMAL_TYPE = ITEM_DISPLAY_ATTR.BACKPACK,
}
