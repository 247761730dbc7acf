/*
 * Converts between objects and JSON text with JsonFx's static reader and writer; InitJsonConfig
 * has no body.
 */
using UnityEngine;
using JsonFx;

public class JsonUtil {

	public JsonUtil () {

	}

	public static void InitJsonConfig(){
    }

	public static T ToObject<T>(string json){
        return JsonFx.Json.JsonReader.Deserialize<T>(json);
    }

	public static string ToJson(object obj){
        return JsonFx.Json.JsonWriter.Serialize(obj);
    }
}
