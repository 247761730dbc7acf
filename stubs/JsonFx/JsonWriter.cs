// Stands in for JsonFx 1.x's JsonFx.Json.JsonWriter (objects to JSON text), handing on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonWriter
    {
        // Public fields and properties are written, as JsonFx did.
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
