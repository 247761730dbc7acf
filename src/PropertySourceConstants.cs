/// <summary>
/// 属性来源, where an effect on a PropertyConstants value comes from; the comparer for it is in
/// PropertyConstantsComparer.cs.
/// </summary>
public enum PropertySourceConstants
{
    DRAGON_SKILL = 1,
    RUNE = 2,
}
