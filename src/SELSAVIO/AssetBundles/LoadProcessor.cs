using System;
using UnityEngine;

namespace SELSAVIO.AssetBundles
{
    public class LoadProcessor
    {
        /// <summary>
        /// Raised by LoadManager when a set exhausts its retries; above MAX_LOAD_CDN_THRESHOLD,
        /// from the fourth such failure, every Download sets loadFlag 1.
        /// </summary>
        public static int CurrentLoadCDNFailCount = 0;

        public const int MAX_LOAD_CDN_THRESHOLD = 3;

        public const int RESET_LOAD_CDN_TIME = 1800;

        public string error = string.Empty;
                
        public WWW www;

        /// <summary>
        /// True when the URL is the network rather than the cache file; LoadManager writes only
        /// remote results to the cache.
        /// </summary>
        public bool remote;

        public LoadSet set;

        public bool complete;

        private float editorLoadTime;
        
        public LoadProcessor()
        {
        }

        private void Init()
        {
			set = null;
            www = null;
            complete = false;
            error = string.Empty;
            remote = false;
        }

        /// <summary>
        /// Disposes the WWW and resets every field, including set, so the processor holds nothing
        /// afterwards.
        /// </summary>
        public void Terminate()
        {
            if (www != null)
            {
                try
                {
                    www.Dispose();
                }
                catch (Exception e)
                {
                    throw e;
                }
                www = null;
            }
            Init();
        }

        public void Download(LoadSet loadSet, bool forceRemote = false)
        {
            if (LoadProcessor.CurrentLoadCDNFailCount > MAX_LOAD_CDN_THRESHOLD)
            {
                loadSet.loadFlag = 1;
            }
            // Must run before set is assigned, because Terminate clears set and disposes any
            // previous WWW on a restart.
            Terminate();
            // All requests in a set share one URL, so the first request stands for the set.
            loadSet.bundleName = Singleton<VersionManager>.Instance.GetBundleName(loadSet.sets[0].assetName);
            loadSet.cdn_url = Singleton<VersionManager>.Instance.GetCdnURL(loadSet.sets[0].assetName);
            loadSet.server_url = Singleton<VersionManager>.Instance.GetServerURL(loadSet.sets[0].assetName);
            loadSet.hash = Singleton<VersionManager>.Instance.GetHash(loadSet.cdn_url);
            loadSet.size = Singleton<VersionManager>.Instance.GetSize(loadSet.cdn_url);
            var url = loadSet.cdn_url;
            var server_url = loadSet.server_url;
            var hash = loadSet.hash;
            if (!forceRemote && Singleton<CacheManager>.Instance.IsCached(loadSet.bundleName, hash))
            {
                remote = false;
                url = Singleton<CacheManager>.Instance.GetCachePath(loadSet.bundleName, hash);
            }
            else
            {
                remote = true;
            }
            www = new WWW(loadSet.loadFlag != 0 && remote ? server_url : url);
            set = loadSet;
            editorLoadTime = 0f;
        }

        public float GetProgress()
        {
            if (www != null)
            {
                return www.progress;
            }
            return 0f;
        }

        public void OnUpdate()
        {
            if (www == null)
            {
                return;
            }
            // The error is checked before isDone, so a failed request completes at once with its
            // message.
            if (!string.IsNullOrEmpty(www.error))
            {
                complete = true;
                error = www.error;
            }
            else
            {
                // While editorLoadTime is positive, completion is held off and the time counts
                // down; Download sets it to 0, so completion follows isDone directly.
                if (editorLoadTime <= 0)
                {
                    if (www.isDone)
                    {
                        complete = true;
                        error = string.Empty;
                    }
                }
                else
                {
                    editorLoadTime -= Time.deltaTime;
                }
            }

        }
    }
}
