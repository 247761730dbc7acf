using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace SELSAVIO.AssetBundles
{
    /// <summary>
    /// 管理本地缓存
    /// </summary>
    public class CacheManager : Singleton<CacheManager>
    {
        /// <summary>
        /// The name is split on this character, so a file name with any extra '-' gives more than
        /// two parts and is ignored by Init.
        /// </summary>
        private const char SEPARATOR = '-';

        /// <summary>
        /// Bundle name to the hash of its file on disk; always accessed under lock on itself.
        /// </summary>
        Dictionary<string, string> cacheMap = new Dictionary<string, string>();

        /// <summary>
        /// 缓存目录
        /// </summary>
        string cacheDir { get { return Application.persistentDataPath + "/WWWCache/"; } }

        public CacheManager()
        {

        }

        /// <summary>
        /// 初始化
        /// 1.根据bundlelist删除旧的缓存
        /// 2.构建缓存map
        /// </summary>
        public void Init(BundleVO vo)
        {
            //防空判断
            if (vo == null)
                return;

            // A null vo returns before this point, leaving the previous map in place.
            lock (cacheMap)
                cacheMap.Clear();
            if (Directory.Exists(cacheDir))
            {
                var dir = new DirectoryInfo(cacheDir);
                var files = dir.GetFiles();

                // 清理旧hash的cache
                foreach (var fileInfo in files)
                {
                    // E.g. "abc123-ui__main" gives hash "abc123" and bundle "ui/main".
                    var names = fileInfo.Name.Split(SEPARATOR);
                    if (names.Length != 2) continue;
                    var hash = names[0];
                    var bundleName = FileNameToBundleName(names[1]);
                    var bundle = vo.bundles.Find((BundleVO.Bundle b) => b.name == bundleName);
                    // Files of bundles absent from the list are neither deleted nor added to the
                    // map.
                    if (bundle != null && bundle.hash != hash)
                    {
                        fileInfo.Delete();
                    }
                }

                // 添加
                files = dir.GetFiles();
                foreach (var fileInfo in files)
                {
                    var names = fileInfo.Name.Split(SEPARATOR);
                    if (names.Length != 2) continue;
                    var hash = names[0];
                    var bundleName = FileNameToBundleName(names[1]);
                    var bundle = vo.bundles.Find((BundleVO.Bundle b) => b.name == bundleName);
                    if (bundle == null) continue;

                    lock (cacheMap)
                    {
                        if (cacheMap.ContainsKey(bundleName))
                        {
                            if (cacheMap[bundleName] != bundle.hash)
                            {
                                cacheMap.Remove(bundleName);
                            }
                        }
                        else if (hash == bundle.hash)
                        {
                            cacheMap.Add(bundleName, hash);
                        }
                    }
                }
            }
            else
            {
                // On first run the directory is created and the map stays empty.
                Directory.CreateDirectory(cacheDir);
            }
        }

        /// <summary>
        /// 异步写
        /// </summary>
        public void WriteToCache(string bundleName, string hash, byte[] bytes)
        {
            // Uses FileMode.Create, so writing the same hash again overwrites the file. IsCached
            // stays false for this hash until WriteCallback records it.
            var fileName = hash + SEPARATOR + BundleNameToFileName(bundleName);
            string path = cacheDir + fileName;
            AsyncCallback callBack = new AsyncCallback(WriteCallback);
            var fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None, bytes.Length, true);
            States sts = new States();
            sts.fs = fs;
            sts.content = bytes;
            sts.hash = hash;
            sts.path = path;
            sts.bundleName = bundleName;
            fs.BeginWrite(bytes, 0, bytes.Length, callBack, sts);
        }

        /// <summary>
        /// Runs when BeginWrite completes. The stream is closed in finally, but if EndWrite throws,
        /// the exception leaves the method before the map is updated.
        /// </summary>
        public void WriteCallback(IAsyncResult asynResult)
        {
            States sts = (States)asynResult.AsyncState;
            FileStream fs = sts.fs;
            try
            {
                fs.EndWrite(asynResult);
            }
            finally
            {
                fs.Close();
            }
            fs = null;
            // Called on a worker thread while the main thread reads the map
            lock (cacheMap)
            {
                if (cacheMap.ContainsKey(sts.bundleName))
                {
                    cacheMap[sts.bundleName] = sts.hash;
                }
                else
                {
                    cacheMap.Add(sts.bundleName, sts.hash);
                }
            }
        }

        /// <summary>
        /// Writes synchronously and logs any exception as a warning; the lock block after the try
        /// records the hash.
        /// </summary>
        private void Write(System.Object sts)
        {
            States st = (States)sts;
            try
            {
                using (FileStream fs = new FileStream(st.path, FileMode.Create, FileAccess.Write))
                { 
                    fs.Write(st.content, 0, st.content.Length);
                    fs.Close();
                }
            }
            catch (System.Exception e)
            {
                Debug.LogWarning("CacheManager: save file error " + e);
            }
            //资源版本信息记录到字典中
            lock (cacheMap)
            {
                if (cacheMap.ContainsKey(st.bundleName))
                {
                    cacheMap[st.bundleName] = st.hash;
                }
                else
                {
                    cacheMap.Add(st.bundleName, st.hash);
                }
            }
        }

        /// <summary>
        /// 判断bundleName的hash是否已经缓存
        /// </summary>
        public bool IsCached(string bundleName, string hash)
        {
            var ret = false;
            lock (cacheMap)
            {
                if (cacheMap.ContainsKey(bundleName))
                {
                    ret = cacheMap[bundleName] == hash;
                }
            }
            return ret;
        }

        /// <summary>
        /// 获取缓存url
        /// </summary>
        public string GetCachePath(string bundleName, string hash)
        {
            var fileName = hash + SEPARATOR + BundleNameToFileName(bundleName);
            var url = string.Empty;
            if (IsCached(bundleName, hash))
            {
                url = "file://" + cacheDir + fileName;
            }
            return url;
        }

        /// <summary>
        /// Deletes the whole directory recursively and returns false on any exception. The map is
        /// left as is; Init rebuilds it.
        /// </summary>
        public bool CleanCache()
        {
            try
            {
                var dir = new DirectoryInfo(cacheDir);
                if (dir.Exists)
                {
                    dir.Delete(true);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The two mappings invert each other only for bundle names that contain no "__".
        /// </summary>
        private string BundleNameToFileName(string bundleName)
        {
            return bundleName.Replace("/", "__");
        }

        private string FileNameToBundleName(string fileName)
        {
            return fileName.Replace("__", "/");
        }

        /// <summary>
        /// Carries the stream and the values WriteCallback needs back through the async state
        /// object.
        /// </summary>
        private class States
        {
            public FileStream fs;
            public byte[] content;
            public string hash;
            public string path;
            public string bundleName;
        }
    }
}
