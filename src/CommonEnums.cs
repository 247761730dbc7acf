/// <summary>
/// 下载类型
/// </summary>
public enum DownLoadType
{
    /// <summary>
    /// Values run from 1 to 7, so 0 names no type.
    /// </summary>
    IMAGE = 1,
    BINARY = 2,
    TXT = 3,
    BUNDLE = 4,
    AUDIO = 5,
    FONT = 6,
    GZIP = 7,
}


/// <summary>
/// 菊花显示位置
/// </summary>
public enum INDICATOR_POS
{
    /// <summary>
    /// The numbering starts at 1, so the default value 0 names no position.
    /// </summary>
    BUTTON = 1,
    CUSTOM = 2,
    LIST = 3,
    DIALOG = 4,
    SCREEN = 5,
}


/// <summary>
/// 国旗
/// </summary>
public enum FlagConstants
{
    /// <summary>
    /// un is 0, the default value; the other codes run from 1 to 63 without gaps. ToString returns
    /// the member name exactly as spelled here, for example "inn" for 33.
    /// </summary>
    un = 0,
    us = 1,
    gb = 2,
    au = 3,
    de = 4,
    fr = 5,
    no = 6,
    dk = 7,
    it = 8,
    se = 9,
    ca = 10,
    cn = 11,
    jp = 12,
    kr = 13,
    ru = 14,
    nl = 15,
    es = 16,
    ch = 17,
    ae = 18,
    ar = 19,
    at = 20,
    be = 21,
    bh = 22,
    br = 23,
    cl = 24,
    cp = 25,
    cz = 26,
    dj = 27,
    dz = 28,
    eg = 29,
    fl = 30,
    hk = 31,
    id = 32,
    inn = 33,
    iq = 34,
    jo = 35,
    km = 36,
    kw = 37,
    kz = 38,
    lb = 39,
    ly = 40,
    ma = 41,
    mr = 42,
    mx = 43,
    my = 44,
    om = 45,
    ph = 46,
    pl = 47,
    pt = 48,
    qa = 49,
    ro = 50,
    sa = 51,
    sd = 52,
    sg = 53,
    so = 54,
    sy = 55,
    th = 56,
    tn = 57,
    tr = 58,
    tw = 59,
    ua = 60,
    ve = 61,
    vn = 62,
    ye = 63,
}
