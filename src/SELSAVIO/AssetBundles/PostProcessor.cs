/*
 * Turns a finished WWW into objects for each request in a LoadSet. Sets whose URL IsVariantBundle
 * reports true are handled as leaves: the bundle is opened, each request gets its object, and the
 * bundle is unloaded at once with Unload(false). Other bundles are kept in _bundleCache under the
 * set's hash as a BundleStatus whose refCount grows per loaded asset and falls with UnloadBundle.
 * Cache requests get no callback here, and any failure sends null to every callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SELSAVIO.AssetBundles
{
    public class PostProcessor : Singleton<PostProcessor>
    {
        /// <summary>
        /// refCount counts Load and LoadMainAsset calls made while the bundle exists; isValid is
        /// fixed at creation by whether the bundle was non-null.
        /// </summary>
        public class BundleStatus
        {
            public AssetBundle assetBundle = null;
            public int refCount = 0;
            public bool isValid = true;

            public static BundleStatus Create(AssetBundle assetBundle)
            {
                BundleStatus status = new BundleStatus();
                status.assetBundle = assetBundle;
                status.refCount = 0;
                status.isValid = assetBundle != null;
                return status;
            }

            public Object Load(string assetName, System.Type type)
            {
                if (assetBundle)
                {
                    refCount++;
                    return assetBundle.LoadAsset(assetName, type);
                }
                return null;
            }

            public Object LoadMainAsset()
            {
                if (assetBundle)
                {
                    refCount++;
                    return assetBundle.mainAsset;
                }

                return null;
            }

            public bool UnloadAsset()
            {
                // E.g. after two loads refCount is 2: the first call leaves 1 and returns false,
                // the second reaches 0, unloads and returns true.
                refCount--;
                if (refCount <= 0)
                {
                    UnloadBundle();
                    return true;
                }
                return false;
            }

            public void UnloadBundle()
            {
                if (assetBundle != null)
                {
                    // Unload(false) frees the bundle but keeps objects already loaded from it.
                    assetBundle.Unload(false);
                    assetBundle = null;
                }
            }
        }

        private Dictionary<string, BundleStatus> _bundleCache = new Dictionary<string, BundleStatus>();

        public void Process(WWW www, LoadSet set)
        {
            // A null set is ignored; a null www still reports null to every callback.
            if (set == null) return;

            if (www == null)
            {
                ErrorCallBack(set);
                return;
            }

            var isLeaf = Singleton<VersionManager>.Instance.IsVariantBundle(set.cdn_url);
            if (isLeaf)
            {
                ProcessLeaf(www, set);
            }
            else
            {
                ProcessNode(www, set);
            }
        }

        private void ProcessLeaf(WWW www, LoadSet set)
        {
            var assetBundle = www.assetBundle;
            if (assetBundle == null)
            {
                ErrorCallBack(set);
                return;
            }

            Object mainInstance = null;
            foreach (var asset in set.sets)
            {
                if (asset.loadType == LoadManager.LoadType.Cache)
                    continue;

                // GameObject requests get the bundle's mainAsset rather than a lookup by name.
                if (asset.type == typeof(GameObject))
                    mainInstance = assetBundle.mainAsset;
                else
                    mainInstance = assetBundle.LoadAsset(asset.assetName, asset.type);

                if (asset.callback != null)
                {
                    asset.callback(mainInstance);
                }
            }

            // Objects already handed to callbacks survive this Unload(false).
            assetBundle.Unload(false);
        }

        private void ProcessNode(WWW www, LoadSet set)
        {
            var status = GetCachedBundle(set.hash);
            if (status == null)
                status = CacheBundle(set.hash, www.assetBundle);
            if (status == null || !status.isValid)
            {
                ErrorCallBack(set);
                return;
            }

            Object main = null;
            foreach (var item in set.sets)
            {
                if (item.loadType == LoadManager.LoadType.Cache)
                    continue;
                // Each load raises refCount, so every delivered asset needs a matching
                // UnloadBundle call before the bundle is freed.
                main = status.Load(item.assetName, item.type);
                if (item.callback != null)
                {
                    item.callback(main);
                }
            }
        }

        // 延迟Unload assetBundle
        // 根据bundleId判断是否是一个bundle
        private BundleStatus CacheBundle(string bundleId, AssetBundle assetBundle)
        {
            // Nothing is cached for a null bundle, so a later load tries again.
            if (assetBundle == null)
                return null;
            BundleStatus bs = null;
            if (!_bundleCache.TryGetValue(bundleId, out bs))
            {
                bs = BundleStatus.Create(assetBundle);
                _bundleCache.Add(bundleId, bs);
            }
            return bs;
        }

        public BundleStatus GetCachedBundle(string bundleId)
        {
            BundleStatus bundle = null;
            if (_bundleCache.TryGetValue(bundleId, out bundle))
            {
                return bundle;
            }
            return null;
        }

        private void ErrorCallBack(LoadSet set)
        {
            foreach (var asset in set.sets)
            {
                if (asset.callback != null)
                {
                    asset.callback(null);
                }
            }
        }

        /// <summary>
        /// Unloads every cached bundle regardless of refCount.
        /// </summary>
        public void ClearBundleCache()
        {
            foreach (var item in _bundleCache.Values)
            {
                item.UnloadBundle();
            }
            _bundleCache.Clear();
        }

        /// <summary>
        /// Decrements once per call; the entry is removed only when the count reaches zero or the
        /// stored value is null. Unknown ids are ignored.
        /// </summary>
        public void UnloadBundle(string bundleId)
        {
            BundleStatus bs = null;
            if (_bundleCache.TryGetValue(bundleId, out bs))
            {
                if (bs != null && !bs.UnloadAsset())
                    return;
                _bundleCache.Remove(bundleId);
            }
        }

        public void UnloadBundleWithAssetName(string assetName)
        {
            // The key is the hash of the CDN URL, the same value ProcessNode used as set.hash when
            // caching.
            var url = Singleton<VersionManager>.Instance.GetCdnURL(assetName);
            var hash = Singleton<VersionManager>.Instance.GetHash(url);
            UnloadBundle(hash);
        } 

    }
}
