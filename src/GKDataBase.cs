/*
 * Persists values as JSON strings in PlayerPrefs through JsonUtil; Get returns default(T) for an
 * absent key.
 */
using UnityEngine;

public class GKDataBase
{
	
	public GKDataBase ()
	{
	}
	
	public static T Get<T>(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return JsonUtil.ToObject<T>(PlayerPrefs.GetString(key));
		}
		return default(T);
	}
	
	
	public static void Save(string key, object value)
	{
        PlayerPrefs.SetString(key, JsonUtil.ToJson(value));
	}
}
