/*
 * Maps asset names to their bundle and details, and full bundle URLs back to bundles, all from one
 * BundleVO. Init fills all three maps, hands the list to CacheManager and marks LoadManager
 * initialized. The getters then answer from the maps, giving an empty string, 0 or null for names
 * or URLs the list lacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SELSAVIO.AssetBundles
{
    /// <summary>
    /// Knows which assets come in bundles: for each one its bundle, addresses, hash and size.
    /// Until Init, the list is empty and every asset loads from Resources.
    /// </summary>
    public class VersionManager : Singleton<VersionManager>
    {
        /// <summary>
        /// Replaced, not merged, by each Init.
        /// </summary>
        private BundleVO vo = new BundleVO();

        private Dictionary<string, BundleVO.Bundle> bundleOfAsset = new Dictionary<string, BundleVO.Bundle>();

        private Dictionary<string, BundleVO.Asset> assets = new Dictionary<string, BundleVO.Asset>();

        private Dictionary<string, BundleVO.Bundle> bundleOfUrl = new Dictionary<string, BundleVO.Bundle>();

        public VersionManager()
        {
        }

        /// <summary>
        /// Takes the version list (the shipped Resources "Json/version" when none is given), drops
        /// the cached bundles it outdates and lets downloads start.
        /// </summary>
        public void Init(BundleVO list = null)
        {
            if (list == null)
            {
                // Falls back to the list shipped in Resources, parsed from JSON.
                list = JsonUtil.ToObject<BundleVO>(Resources.Load<TextAsset>("Json/version").text);
            }
            vo = list;
            // The maps are cleared so a second Init keeps no entries from the old list.
            bundleOfAsset.Clear();
            assets.Clear();
            bundleOfUrl.Clear();
            foreach (var bundle in vo.bundles)
            {
                // Keyed by the full CDN URL as GetCdnURL builds it; GetHash, GetSize and
                // IsVariantBundle match only that form, not the server URL.
                bundleOfUrl[BaseURL(vo.cdn_url) + bundle.name] = bundle;
                foreach (var asset in bundle.assets)
                {
                    // An asset listed in two bundles ends up mapped to the later one.
                    bundleOfAsset[asset.name] = bundle;
                    assets[asset.name] = asset;
                }
            }
            Singleton<CacheManager>.Instance.Init(vo);
            Singleton<LoadManager>.Instance.initialized = true;
        }

        private static string BaseURL(string url)
        {
            if (!url.Contains("://"))
            {
                url = "file://" + System.IO.Path.Combine(AppContext.BaseDirectory, url);
            }
            // A base without a trailing slash gains one, so base plus bundle name always has a
            // slash between them.
            return url.EndsWith("/") ? url : url + "/";
        }

        public bool IsInVersion(string assetName)
        {
            return bundleOfAsset.ContainsKey(assetName);
        }

        public string GetBundleName(string assetName)
        {
            // Each name getter checks IsInVersion first, so an unknown name gives an empty string
            // instead of throwing.
            return IsInVersion(assetName) ? bundleOfAsset[assetName].name : string.Empty;
        }

        public string GetCdnURL(string assetName)
        {
            return IsInVersion(assetName) ? BaseURL(vo.cdn_url) + bundleOfAsset[assetName].name : string.Empty;
        }

        public string GetServerURL(string assetName)
        {
            return IsInVersion(assetName) ? BaseURL(vo.server_url) + bundleOfAsset[assetName].name : string.Empty;
        }

        public string GetHash(string url)
        {
            return bundleOfUrl.ContainsKey(url) ? bundleOfUrl[url].hash : string.Empty;
        }

        public long GetSize(string url)
        {
            return bundleOfUrl.ContainsKey(url) ? bundleOfUrl[url].size : 0;
        }

        public bool IsVariantBundle(string url)
        {
            return bundleOfUrl.ContainsKey(url) && bundleOfUrl[url].variant;
        }

        public string[] GetDepAssets(string assetName)
        {
            return assets.ContainsKey(assetName) ? assets[assetName].deps : null;
        }

        public BundleVO.Asset GetAssetDetail(string assetName)
        {
            return assets.ContainsKey(assetName) ? assets[assetName] : null;
        }

        public Type GetType(string typeName)
        {
            // Example: "Texture2D" gives UnityEngine.Texture2D, and a name with no such type gives
            // UnityEngine.Object.
            return typeof(UnityEngine.Object).Assembly.GetType("UnityEngine." + typeName) ?? typeof(UnityEngine.Object);
        }

        /// <summary>
        /// Downloads every listed bundle not yet cached into the cache, behind the loads asked for.
        /// </summary>
        public void BackgroundLoad()
        {
            foreach (var bundle in vo.bundles)
            {
                // Bundles with no assets are skipped; the first asset's name stands for its bundle
                // in the request, with no callback.
                if (bundle.assets.Count > 0)
                {
                    Singleton<LoadManager>.Instance.Load(bundle.assets[0].name, typeof(UnityEngine.Object), null, LoadManager.LoadType.Cache);
                }
            }
        }
    }
}
