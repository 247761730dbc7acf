// Stands in for JsonFx 1.x's JsonFx.Json.JsonReader (JSON text to objects), handing on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
    /// <summary>
    /// Deserialize hands the text to Newtonsoft with one converter. Wherever the target type is
    /// object, values become Dictionary&lt;string, object&gt;, object[] arrays, or int when a whole
    /// number fits; other numbers stay as Newtonsoft read them.
    /// </summary>
    public class JsonReader
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { Converters = { new PlainValueConverter() } };

        public static T Deserialize<T>(string value)
        {
            return (T)Deserialize(value, typeof(T));
        }

        public static object Deserialize(string value, Type type)
        {
            return JsonConvert.DeserializeObject(value, type, settings);
        }

        // Where the target is object, JsonFx gave plain values: IDictionary<string, object> for
        // objects, arrays (IList) for arrays, int/long/double/string/bool/null for the rest.
        class PlainValueConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) { return objectType == typeof(object); }

            public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return Plain(JToken.ReadFrom(reader));
            }

            public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }

            public override bool CanWrite { get { return false; } }

            static object Plain(JToken token)
            {
                switch (token.Type)
                {
                    case JTokenType.Object:
                        var dic = new Dictionary<string, object>();
                        foreach (var p in (JObject)token) dic[p.Key] = Plain(p.Value);
                        return dic;
                    case JTokenType.Array:
                        var arr = (JArray)token;
                        var list = new object[arr.Count];
                        for (int i = 0; i < list.Length; i++) list[i] = Plain(arr[i]);
                        return list;
                    case JTokenType.Integer:
                        var n = ((JValue)token).Value;
                        if (n is long l && l >= int.MinValue && l <= int.MaxValue) return (int)l;
                        return n;
                    default:
                        return ((JValue)token).Value;
                }
            }
        }
    }
}
