/// <summary>
/// 内购礼包类型 (IapGDS.iap_type) of the packs whose purchase opens the reward window; each is
/// the IAPTypeConstants value of the same kind of pack.
/// </summary>
public enum IAPType
{
    NEWPLAYER = IAPTypeConstants.SPECIAL,
    INTELLIGENT_RECOMMEND = IAPTypeConstants.ADVANCE,
    SKU = IAPTypeConstants.NORMAL,
    DAILYSKU = IAPTypeConstants.DAILY,
    RANDOM_SHOW = IAPTypeConstants.RANDOM,
}
