using System.Collections.Generic;

namespace SELSAVIO.AssetBundles
{
    /// <summary>
    /// The version list: each bundle's name, hash, size and the assets in it.
    /// </summary>
    public class BundleVO
    {
        // The CDN's and the fallback server's base addresses; without "://" a folder beside the program
        public string cdn_url = string.Empty;
        public string server_url = string.Empty;

        public List<Bundle> bundles = new List<Bundle>();

        public class Bundle
        {
            public string name;
            public string hash;
            public long size;
            // A variant bundle hands over its mainAsset for a GameObject, else the asset asked for
            public bool variant;
            public List<Asset> assets = new List<Asset>();
        }

        public class Asset
        {
            public string name;
            // A UnityEngine type name such as "Texture2D"
            public string type;
            public string[] deps;
        }
    }
}
