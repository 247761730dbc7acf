/*
 * Groups all requests that share one download URL, with the bundle's hash, size, retry budget,
 * CDN-or-server flag and the merged priority LoadManager sorts on. AddSet merges duplicate asset
 * and type requests; GetSets renders the contents as "name-type|name-type".
 */
using System.Collections.Generic;
using System.Text;

namespace SELSAVIO.AssetBundles {

	/// <summary>
	/// 同一资源的不同类型合集
	/// </summary>
	public class LoadSet {		
		public string bundleName = string.Empty;
		public string cdn_url = string.Empty;
		public string server_url = string.Empty;
		public string hash = string.Empty;
		public long size;
		public int loadFlag = 0; //默认加载CDN，=1 时加载服务器，

		/// <summary>
		/// Allows one retry before LoadManager falls back from the CDN to the server.
		/// </summary>
		public int retryCount = 1;

		public LoadManager.LoadType loadType = LoadManager.LoadType.Load;

		public List<LoadAsset> sets = new List<LoadAsset>();
		
		public LoadSet() 
		{
		}
		
		/// <summary>
		/// For an existing asset and type: if it has a callback, the new request is appended only
		/// when it also has one, so both fire; if it has none, it takes the new callback and the
		/// higher priority. A duplicate without a callback is dropped.
		/// </summary>
		public void AddSet(LoadAsset loadAsset) 
		{
			LoadAsset asset = sets.Find((LoadAsset a) => {
				return a.assetName == loadAsset.assetName && a.type == loadAsset.type;
			});
			if (asset != null) 
			{
				if (asset.callback != null)
				{
					if (loadAsset.callback != null)
					{
						sets.Add(loadAsset);
					}
				}
				else
				{
					asset.callback = loadAsset.callback;
					if (asset.loadType > loadAsset.loadType) //重置加载类型为更高的优先级
					{
						asset.loadType = loadAsset.loadType;
					}
				}
			} 
			else 
			{
				sets.Add(loadAsset);
			} 
		}
		
		public string GetSets() 
		{
			StringBuilder str = new StringBuilder();
			for (int i = 0; i < sets.Count; i++) 
			{
                if (i != 0)
                {
				    str.Append( "|" );
                }
				str.Append( sets[i].assetName + "-" + sets[i].type );
			}
			return str.ToString();
		}
	}
}
