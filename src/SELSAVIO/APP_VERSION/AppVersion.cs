namespace SELSAVIO.APP_VERSION
{
    /// <summary>
    /// The edition of this build. The Arabic edition lays its screens out right to left; the
    /// others (the default) left to right.
    /// </summary>
    public static class AppVersion
    {
        public static bool IS_ARABIC_VERSION = false;
    }
}
