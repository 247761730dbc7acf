namespace SELSAVIO.AssetBundles
{
    public class BundleConfig
    {
        // Most downloads running at once
        public const int MAX_DOWNLOAD_THREAD = 3;
    }
}
