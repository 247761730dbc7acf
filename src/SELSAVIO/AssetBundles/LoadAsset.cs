/*
 * One queued load request: the asset and type wanted, the CDN URL, hash and size looked up from
 * VersionManager when it was made, its priority, and the callback that receives the object or
 * null. LoadSet merges requests that share a URL.
 */
using System;
using UnityEngine;

namespace SELSAVIO.AssetBundles {
    
    public class LoadAsset {
        public long size;
        public string assetName = string.Empty;
        public Type type = typeof(UnityEngine.Object);
        public string url = string.Empty;
        public string hash = string.Empty;
        public LoadManager.LoadType loadType = LoadManager.LoadType.Load;
        public Action<UnityEngine.Object> callback;
        
        public LoadAsset(string assetName, Type type, string url, string hash, long size, LoadManager.LoadType loadType, Action<UnityEngine.Object> callback) {
            this.assetName = assetName;
            this.type = type;
            this.url = url;
            this.hash = hash;
            this.size = size;
            this.loadType = loadType;
            this.callback = callback;
        }
    }

}
