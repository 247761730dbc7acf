/// <summary>
/// 内购ID
/// </summary>
public enum IAPIDConstants
{
    /// <summary>
    /// A single large fixed id, kept apart from the small type codes in the enums below.
    /// </summary>
    QUEUE = 92000000,
}


/// <summary>
/// 内购类型
/// </summary>
public enum IAPTypeConstants
{
    SPECIAL = 1,
    ADVANCE = 2,
    NORMAL = 3,
    WEEK_CARD = 4,
    MONTH_CARD = 5,
    QUARTER_CARD = 6,
    YEAR_CARD = 7,
    DAILY = 8,
    DRAGON_IAP = 9,
    GROWTH_FUND_IAP = 10,
    FUNCTION = 11,
    /// <summary>
    /// RANDOM jumps to 99; values 12 to 98 are undefined.
    /// </summary>
    RANDOM = 99,
}


/// <summary>
/// 内购界面类型
/// </summary>
public enum IAPViewTypeConstants
{
    ANY = 0,
    GIFT = 1,
    NORMAL = 2,
    FUNCTION = 3,
}
