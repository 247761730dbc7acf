/*
 * Keeps one AssetRef per asset name and type in a static cache, hands it out from LoadAsset and
 * asks it to Retrieve for the caller. Load decides with IsInVersion whether the asset comes
 * asynchronously through LoadManager (Remote) or at once from Resources (Local), and sets the
 * ref's status to Loaded or Error. UnLoad drops the ref from the cache and raises a flag that
 * OnUpdate turns into a throttled Resources.UnloadUnusedAssets call. HeartBeat marks queued refs
 * UnLoaded once their unloadTime has passed. All state is static, so every instance shares it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SELSAVIO.AssetBundles
{
    public class Bundles : Singleton<Bundles>
    {
        // 每帧调用UnloadUnusedAssets的最小间隔
        private const float unloadUnusedTimeMax = 0.1f;

        /// <summary>
        /// Set by UnLoad and consumed by UpdateUnloadUnused; Clear resets it because it runs the
        /// unload itself.
        /// </summary>
        private static bool unloadUnused = false;
        private static float unloadUnusedTime = 0f;

        /// <summary>
        /// Outer key is the asset name and inner key the requested type, so one name loaded as two
        /// different types gets two separate refs.
        /// </summary>
        private static Dictionary<string, Dictionary<System.Type, AssetRef>> assetCache = new Dictionary<string, Dictionary<System.Type, AssetRef>>();

        /// <summary>
        /// Changed only by AddToUnLoadQueue and RemoveFromUnLoadQueue; UpdateUnLoadQueue reads it
        /// but does not remove entries.
        /// </summary>
        private static List<AssetRef> unLoadQueue = new List<AssetRef>();

        private static List<AssetRef> retryQueue = new List<AssetRef>();

        public Bundles()
        {
        }

        /// <summary>
        /// Returns null for an empty name. The inner dictionary and the AssetRef are created
        /// lazily, so repeated calls for the same name and type return the same ref. With isProxy
        /// true the ref is created or fetched but Retrieve is not called, so callBack never fires.
        /// </summary>
        public AssetRef LoadAsset(Object obj, string assetName, System.Type type, System.Action<Object> callBack = null, string proxyName = "", bool isProxy = false)
        {
            // A proxy pointing at the asset itself is treated as no proxy.
            if (proxyName == assetName)
                proxyName = string.Empty;
            if (string.IsNullOrEmpty(assetName)) return null;

            if (!assetCache.ContainsKey(assetName))
            {
                var dic = new Dictionary<System.Type, AssetRef>();
                assetCache.Add(assetName, dic);
            }

            // Only the first call for a name and type decides the obj and proxyName stored in the
            // ref; later calls reuse it and ignore theirs.
            if (!assetCache[assetName].ContainsKey(type))
            {
                var asset = new AssetRef(obj, assetName, type, proxyName);
                assetCache[assetName].Add(type, asset);
            }

            if (!isProxy)
            {
                // Wrapping means Retrieve always gets a non-null delegate, even when callBack is
                // null.
                System.Action<Object> cb = (realasset) =>
                {
                    if (callBack != null) callBack(realasset);
                };

                assetCache[assetName][type].Retrieve(obj, cb);
            }
            return assetCache[assetName][type];
        }

        /// <summary>
        /// Only forwards to LoadAsset; whether the asset is read locally is still decided in Load
        /// by IsInVersion.
        /// </summary>
        public AssetRef LoadAssetFromLocal(Object obj, string assetPath, System.Type type, System.Action<Object> callBack = null)
        {
            return LoadAsset(obj, assetPath, type, callBack);
        }

        //卸载
        public void UnloadAsset(AssetRef asset, UnityEngine.Object obj, bool immediate = false)
        {
            if (asset != null)
            {
                UnloadAsset(asset.name, asset.type, obj, immediate);
            }
        }

        /// <summary>
        /// Exceptions are logged, not rethrown, so a failed release never reaches the caller.
        /// </summary>
        public void UnloadAsset(string assetName, System.Type type, UnityEngine.Object obj, bool immediate = false)
        {
            if (string.IsNullOrEmpty(assetName)) return;

            var exist = assetCache.ContainsKey(assetName);
            var refName = assetName;
            try
            {
                // Fallback for a bare name: the first cached key ending in "/" plus the name is
                // used, e.g. "icon" matches "ui/icon"; with several matches, dictionary order
                // picks one.
                if (!exist)
                {
                    var suffix = "/" + assetName;
                    foreach (var key in assetCache.Keys)
                    {
                        if (key.EndsWith(suffix))
                        {
                            exist = true;
                            refName = key;
                            break;
                        }
                    }
                }

                if (exist && assetCache[refName].ContainsKey(type))
                {
                    var asset = assetCache[refName][type];
                    if (immediate)
                    {
                        // Zeroed before Release so the ref is released with no survival time left.
                        asset.survivalTime = 0;
                    }
                    asset.Release(obj);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("-----UnloadAsset:" + e);
            }
        }

        /// <summary>
        /// Drops every ref without releasing each one, then unloads unused assets at once instead
        /// of waiting for the throttled update.
        /// </summary>
        public void Clear()
        {
            assetCache.Clear();
            unLoadQueue.Clear();
            unloadUnused = false;
            retryQueue.Clear();
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Dependencies that GetAssetDetail cannot resolve stay null in the result, which keeps
        /// each slot aligned with the deps array. Each resolved one is loaded under the parent's
        /// DummyObj with the same callback. Returns null when there are no dependencies.
        /// </summary>
        public AssetRef[] LoadDeps(AssetRef asset, System.Action<Object> callBack)
        {
            string[] deps = Singleton<VersionManager>.Instance.GetDepAssets(asset.name);
            if (deps == null || deps.Length == 0) return null;
  
            var refs = new AssetRef[deps.Length];
            for (var i = 0; i < deps.Length; ++i)
            {
                var assetItem = Singleton<VersionManager>.Instance.GetAssetDetail(deps[i]);
                if (assetItem != null)
                {
                    refs[i] = LoadAsset(asset.DummyObj, assetItem.name, Singleton<VersionManager>.Instance.GetType(assetItem.type), callBack);
                }
            }  
            return refs;
        }

        /// <summary>
        /// The Remote path is asynchronous: status changes only when LoadManager calls back, and
        /// the request uses LoadType.Load. The Local path finishes before this method returns.
        /// </summary>
        public void Load(AssetRef asset)
        {
            if (Singleton<VersionManager>.Instance.IsInVersion(asset.name))
            {
                asset.location = AssetRef.Location.Remote;
                Singleton<LoadManager>.Instance.Load(asset.name, asset.type, (obj) =>
                {
                    if (obj)
                    {
                        asset.asset = obj;
                        asset.status = AssetRef.Status.Loaded;
                    }
                    else
                    {
                        asset.status = AssetRef.Status.Error;
                    }
                }, LoadManager.LoadType.Load);
            }
            else
            {
                asset.location = AssetRef.Location.Local;
                // A name with a slash is taken as a full Resources path; a bare name is looked up
                // under Textures/localbundle, e.g. "bg" becomes "Textures/localbundle/bg".
                if (asset.name.Contains("/"))
                {
                    asset.asset = Resources.Load(asset.name, asset.type);
                }
                else
                {
                    asset.asset = Resources.Load("Textures/localbundle/" + asset.name, asset.type);
                }
                asset.status = asset.asset ? AssetRef.Status.Loaded : AssetRef.Status.Error;
            }
        }

        public void CancelLoad(AssetRef asset)
        {
        }

        /// <summary>
        /// Does nothing unless the ref is cached under its exact name and type. The outer entry is
        /// removed with the last type, and the ref loses its object and handlers.
        /// </summary>
        public void UnLoad(AssetRef asset)
        {
            if (assetCache.ContainsKey(asset.name) && assetCache[asset.name].ContainsKey(asset.type))
            {
                assetCache[asset.name].Remove(asset.type);

                if (assetCache[asset.name].Count == 0)
                {
                    assetCache.Remove(asset.name);
                }
                asset.asset = null;
                asset.Handlers.Clear();
                // The engine-side unload is deferred to UpdateUnloadUnused so several UnLoad calls
                // share one UnloadUnusedAssets.
                unloadUnused = true;
            }
        }

        //加入卸载队列,受卸载队列管理
        public void AddToUnLoadQueue(AssetRef asset)
        {
            unLoadQueue.Add(asset);
        }

        public void RemoveFromUnLoadQueue(AssetRef asset)
        {
            unLoadQueue.Remove(asset);
        }

        public void UpdateUnLoadQueue()
        {
            var nowTime = Time.time;
            // Marks expired entries UnLoaded; this method does not remove them from the queue.
            for (var i = unLoadQueue.Count - 1; i >= 0; --i)
            {
                if (unLoadQueue[i].unloadTime <= nowTime)
                {
                    var asset = unLoadQueue[i];
                    asset.status = AssetRef.Status.UnLoaded;
                }
            }
        }

        //非受管理资源在每一帧末尾调用，会释放掉无应用的资源
        public void UpdateUnloadUnused()
        {
            // At 60 fps each call adds about 0.0167 s, so roughly the seventh call after the flag
            // is set sees 0.1 s and unloads. The reset value then gets this frame's deltaTime
            // added, so the next cycle counts from there.
            if (!unloadUnused) return;
            if (unloadUnusedTime >= unloadUnusedTimeMax)
            {
                unloadUnused = false;
                unloadUnusedTime = 0f;
                Resources.UnloadUnusedAssets();
            }
            unloadUnusedTime += Time.deltaTime;
        }

        public void HeartBeat()
        {
            // HeartBeat drives the unload queue's timing, while OnUpdate below serves the deferred
            // unload each frame.
            UpdateUnLoadQueue();
        }

        public void OnUpdate()
        {
            UpdateUnloadUnused();
        }
    }
}
