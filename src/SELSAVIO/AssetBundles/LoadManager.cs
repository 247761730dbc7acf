/*
 * Queues download requests and runs up to BundleConfig.MAX_DOWNLOAD_THREAD LoadProcessors at once,
 * polled from OnUpdate. Load appends a request to waitingList; OnUpdate merges waiting requests
 * into LoadSets by CDN URL in mergeLoadList, kept sorted by LoadType, then starts the head set on
 * an idle or new processor, or lets it take over a processor running a Cache-level set. A finished
 * processor is checked for errors and size, handed to PostProcessor, written to the cache if
 * downloaded, retried, or failed with null callbacks. Nothing runs until initialized is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SELSAVIO.AssetBundles
{
    /// <summary>
    /// 资源下载管理器
    /// </summary>
    public class LoadManager : Singleton<LoadManager>
    {
        /// <summary>
        /// Reason a finished download failed; any value other than None makes the retry bypass the
        /// disk cache.
        /// </summary>
        public enum LoadError
        {
            None = 0,
            Net = 1,
            Hash = 2,
            Crc = 3,
            Length = 4,
        }

        // 值越小 优先级越高
        public enum LoadType
        {
            /// <summary>
            /// StreamingAssets, Load and LoadCache are post-processed on success; Cache only
            /// downloads for the disk cache and can be preempted by any of the others.
            /// </summary>
            StreamingAssets = 0,
            Load = 1,
            LoadCache = 2,
            Cache = 3,
        }

		/// <summary>
		/// Gates OnUpdate; Clear with clearFlag true resets it.
		/// </summary>
		public bool initialized;

        //当前载入中列表
        public List<LoadProcessor> processorRunningList = new List<LoadProcessor>();

        //空闲列表
        public List<LoadProcessor> processorIdleList = new List<LoadProcessor>();

        //等待载入的列表
        public List<LoadAsset> waitingList = new List<LoadAsset>();

        //载入组合
        public List<LoadSet> mergeLoadList = new List<LoadSet>();
        		
        public LoadManager()
        {
        }

        //======================
        // 公共部分
        //======================

        //载入
        public void Load(string assetName, Type type, Action<UnityEngine.Object> callback = null, LoadType loadType = LoadType.Cache)
        {
            string url = Singleton<VersionManager>.Instance.GetCdnURL(assetName);
            string hash = Singleton<VersionManager>.Instance.GetHash(url);
            long size = Singleton<VersionManager>.Instance.GetSize(url);
            string bundleName = Singleton<VersionManager>.Instance.GetBundleName(assetName);
            if (loadType == LoadType.Cache && Singleton<CacheManager>.Instance.IsCached(bundleName, hash))
            {
                return;
            }
            var loadAsset = new LoadAsset(assetName, type, url, hash, size, loadType, callback);
            waitingList.Add(loadAsset);
        }

        //获取当前资产下载进度
        public float GetProgress(string assetName, LoadType loadType)
        {
            string url = Singleton<VersionManager>.Instance.GetCdnURL(assetName);
            string hash = Singleton<VersionManager>.Instance.GetHash(url);
            string bundleName = Singleton<VersionManager>.Instance.GetBundleName(assetName);
            float progress = 0f;
            bool cached = (loadType == LoadType.Cache || loadType == LoadType.LoadCache) && Singleton<CacheManager>.Instance.IsCached(bundleName, hash);
            if (cached)
            {
                progress = 1f;
            }
            else
            {
                for (int j = 0; j < mergeLoadList.Count; j++)
                {
                    var pendingSet = mergeLoadList[j];
                    var loadAsset = pendingSet.sets.Find((LoadAsset o) => { return o.assetName == assetName; });
                    if (loadAsset != null)
                    {
                        progress = 0f;
                        break;
                    }
                }

                for (int j = 0; j < processorRunningList.Count; j++)
                {
                    var processor = processorRunningList[j];
                    var loadAsset = processor.set.sets.Find((LoadAsset o) => { return o.assetName == assetName; });
                    if (loadAsset != null)
                    {
                        progress = processor.GetProgress();
                        break;
                    }
                }
            }
            return progress;
        }

        //======================
        // 内部处理
        //======================

        public void Clear(bool clearFlag = true)
        {
            // With clearFlag false, initialized stays set and loading resumes on the next frame
            // from waitingList, which is not cleared here.
            mergeLoadList.Clear();
            processorRunningList.Clear();
            processorIdleList.Clear();
            if (clearFlag)
                initialized = false;
        }

        public void OnUpdate()
        {
            if (!initialized)
                return;

            // Every waiting request is merged and sorted before any processor starts this frame.
            foreach (var item in waitingList)
            {
                PushLoadAsset(item);
            }
            waitingList.Clear();

            if (mergeLoadList.Count > 0)
            {
                // At most one set starts per frame; with a limit of 3 and five queued sets, three
                // frames fill the slots.
                if (processorRunningList.Count < BundleConfig.MAX_DOWNLOAD_THREAD)
                {
                    LoadProcessor idle = null;

                    // 空闲
                    if (processorIdleList.Count > 0)
                    {
                        idle = processorIdleList[0];
                        processorIdleList.RemoveAt(0);
                    }

                    // 创建新的
                    if (idle == null)
                    {
                        idle = new LoadProcessor();
                    }
                    processorRunningList.Add(idle);
                    idle.Download(mergeLoadList[0]);
                    mergeLoadList.RemoveAt(0);
                }
                else if (mergeLoadList[0].loadType < LoadType.Cache)//等级比cache高的，需要插队下载
                {
                    // The first running Cache-level set is pushed back into the queue and sorts
                    // behind the head, which has a lower LoadType, so index 0 still holds the
                    // higher-priority set. Download then terminates that processor's WWW and
                    // restarts it on the head.
                    for (int j = 0; j < processorRunningList.Count; j++)
                    {
                        if (processorRunningList[j].set.loadType == LoadType.Cache)//正在下载的cache级别数据
                        {
                            var set = processorRunningList[j].set;
                            PushLoadAsset(set, true);//重新加入列表
                            processorRunningList[j].Download(mergeLoadList[0]);
                            mergeLoadList.RemoveAt(0);
                            break;
                        }
                    }
                }
            }

            // The index advances only when the processor stays in the list, because RemoveAt
            // shifts the next one into slot i.
            for (int i = 0; i < processorRunningList.Count; )
            {
                var running = processorRunningList[i];
                running.OnUpdate();
                var needRemove = false;
                // Whether to cache is decided before post-processing, from remote (bytes came from
                // the network) and the current map.
                if (running.complete)
                {
                    //判断当前下载器的资源是否需要写入缓存
                    bool needCache = running.remote && !Singleton<CacheManager>.Instance.IsCached(running.set.bundleName, running.set.hash);

                    bool success = false;
                    LoadError fail = LoadError.None;
                    // Checked in order: a WWW error gives Net, a byte count differing from
                    // VersionManager's size gives Length, else success. E.g. 2000 bytes received
                    // against 2048 expected gives Length.
                    if (!string.IsNullOrEmpty(running.error))
                    {
                        fail = LoadError.Net;
                        Debug.LogWarning(running.error + " url: " + running.www.url + " ---- set url: ---" + running.set.cdn_url + "--- md5: ---" + running.set.hash);

                    }
                    else if (running.www.bytes.LongLength != running.set.size)
                    {
                        fail = LoadError.Length;
                    }
                    else if (fail == LoadError.None)
                    {
                        //不同的资源类型使用不同的后处理
                        switch (running.set.loadType)
                        {
                            // Cache sets get no post-processing; they are only downloaded to be
                            // written to disk.
                            case LoadType.StreamingAssets:
                                Singleton<PostProcessor>.Instance.Process(running.www, running.set);
                                break;
                            case LoadType.LoadCache:
                            case LoadType.Load:
                                Singleton<PostProcessor>.Instance.Process(running.www, running.set);
                                break;
                        }
                        success = true;

                        if (needCache)
                        {
                            // Written after the callbacks have run. RemoveCached then drops the
                            // queue head if it is a Cache set already in the map.
                            Singleton<CacheManager>.Instance.WriteToCache(running.set.bundleName, running.set.hash, running.www.bytes);
                            RemoveCached();
                        }

                    }

                    // A set starts with retryCount 1, so the first failure restarts the same
                    // processor on the same set. Once the shared fail count is above the
                    // threshold, loadFlag 1 sends the retry to server_url.
                    if (!success && running.set.retryCount > 0)
                    {
                        running.set.retryCount--;
                        if (LoadProcessor.CurrentLoadCDNFailCount > LoadProcessor.MAX_LOAD_CDN_THRESHOLD)
                        {
                            running.set.loadFlag = 1;
                            StartTimer();
                        }
                        running.Download(running.set, fail != LoadError.None);
                    }
                    else
                    {

                        bool continueFlag = true;
                        // Trace for a set that keeps failing: CDN attempt, one CDN retry, then one
                        // attempt from server_url with loadFlag 1, then LoadFail sends null to
                        // every callback. Each exhausted attempt adds to CurrentLoadCDNFailCount.
                        if (!success && running.set.retryCount == 0)
                        {
                            Debug.LogWarning("#Load Error " + fail.ToString() + " " + running.set.cdn_url);
                            if (running.set.loadFlag == 0)
                            {
                                //使用备用下载地址再重试一次
                                running.set.loadFlag = 1;
                                continueFlag = false;
                                running.Download(running.set, fail != LoadError.None);
                            }
                            else
                            {
                                LoadFail(running.set);
                            }

                            LoadProcessor.CurrentLoadCDNFailCount++;
                            if (LoadProcessor.CurrentLoadCDNFailCount > LoadProcessor.MAX_LOAD_CDN_THRESHOLD)
                            {
                                StartTimer();
                            }
                            else if (continueFlag)
                            {
                                // Reached only on the LoadFail path; a set just switched to the
                                // server keeps loadFlag 1 for its last attempt.
                                running.set.loadFlag = 0;
                            }
                        }

                        if (continueFlag)
                        {
                            // A finished processor is terminated and recycled into the idle list;
                            // one restarted for a retry stays running.
                            needRemove = true;
                            processorRunningList.RemoveAt(i);
                            running.Terminate();
                            processorIdleList.Add(running);
                        }
                    }
                }
                if (!needRemove)
                {
                    ++i;
                }
            }
        }

        private void StartTimer()
        {
        }

        // 按照下载类型优先级插入
        private void PushLoadAsset(LoadAsset loadAsset, bool front = false)
        {
            // Null requests are ignored. A request first joins a queued set with the same URL,
            // else a running set with the same URL, else starts a new set. Only a priority raise
            // on a queued set or a new set triggers a re-sort.
            if (loadAsset == null)
            {
                return;
            }

            var insertFlag = false;
            LoadSet so;

            //在等待下载的队列中查找
            so = mergeLoadList.Find((LoadSet set) =>
            {
                return set.cdn_url == loadAsset.url;
            });

            if (so != null)
            {
                //加载相同的资源被合并
                so.AddSet(loadAsset);
                if (loadAsset.loadType < so.loadType)
                {
                    so.loadType = loadAsset.loadType;//设置当前资源的下载优先级
                    insertFlag = true;
                }
            }
            else
            {
                // Joining a running set means the request is served by the download already in
                // flight, since PostProcessor walks set.sets when it finishes.
                LoadProcessor processor = processorRunningList.Find((LoadProcessor p) =>
                {
                    return p.set.cdn_url == loadAsset.url;
                });
                if (processor != null)
                {
                    so = processor.set;
                    so.AddSet(loadAsset);
                    if (loadAsset.loadType < so.loadType)
                    {
                        so.loadType = loadAsset.loadType;//设置当前资源的下载优先级
                    }
                }
                else
                {
                    so = new LoadSet();
                    // These values are looked up again from VersionManager when Download starts
                    // the set.
                    so.bundleName = Singleton<VersionManager>.Instance.GetBundleName(loadAsset.assetName);//Bundle文件的名字
                    so.cdn_url = loadAsset.url;
                    so.hash = loadAsset.hash;
                    so.size = loadAsset.size;
                    so.loadType = loadAsset.loadType;
                    so.AddSet(loadAsset);
                    mergeLoadList.Add(so);
                    insertFlag = true; //新加入的需要插入
                }
            }

            if (insertFlag)
            {
                mergeLoadList.Sort(CompareLoadSet);
            }

            RemoveCached();
        }

        //被高优先级下载替换的下载重新加入列表
        private void PushLoadAsset(LoadSet set, bool front = false)
        {
            // Re-adds a preempted set whole, keeping its requests, retryCount and loadFlag.
            mergeLoadList.Add(set);
            mergeLoadList.Sort(CompareLoadSet);
            RemoveCached();
        }

        /// <summary>
        /// a < b : -1
        /// a = b : 0
        /// a > b : 1
        /// </summary>
        private int CompareLoadSet(LoadSet a, LoadSet b)
        {
            // Orders only by LoadType; List.Sort is not stable, so sets of equal priority may
            // change order on each sort.
            if (a.loadType < b.loadType)
            {
                return -1; // 值越小 级别越高
            }
            else if (a.loadType > b.loadType)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        //根据资源类型，是否缓存
        private bool IsCached(LoadType loadType, string bundleName, string hash)
        {
            // Only Cache sets count as satisfied by the disk cache; other types must still run to
            // deliver objects.
            bool cached = false;
            if (loadType == LoadType.Cache)
            {
                cached = Singleton<CacheManager>.Instance.IsCached(bundleName, hash);
            }
            return cached;
        }

        //移除队首已经缓存的下载
        private void RemoveCached()
        {
            // Checks only the head; a cached Cache set deeper in the queue stays until it reaches
            // the front.
            if (mergeLoadList.Count > 0)
            {
                LoadSet so = mergeLoadList[0];
                if (IsCached(so.loadType, so.bundleName, so.hash))
                {
                    mergeLoadList.RemoveAt(0);
                }
            }
        }

        private void LoadFail(LoadSet set)
        {
            // Every request receives null, so callbacks must handle a null object.
            foreach (var wait in set.sets)
            {
                if (wait.callback != null)
                {
                    wait.callback(null);
                }
            }
        }
    }
}
