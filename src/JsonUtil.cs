using UnityEngine;
using JsonFx;

public class JsonUtil {

	public JsonUtil () {

	}

	/// <summary>
	/// Does nothing; JsonFx runs with its defaults.
	/// </summary>
	public static void InitJsonConfig(){
    }

	public static T ToObject<T>(string json){
        T obj = JsonFx.Json.JsonReader.Deserialize<T>(json);

        return obj;
    }

	public static string ToJson(object obj){
        string json = JsonFx.Json.JsonWriter.Serialize(obj);

        return json;
    }
}
