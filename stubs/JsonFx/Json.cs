// Stand-in for JsonFx.Json: JsonReader.Deserialize<T> and JsonWriter.Serialize over public fields and properties,
// handed on to Newtonsoft.Json (missing and unknown members tolerated, a null leaves the member as it is, strings stay strings).
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            MissingMemberHandling = MissingMemberHandling.Ignore
        };

        public static T Deserialize<T>(string value)
        {
            if (string.IsNullOrEmpty(value)) return default(T);
            return JsonConvert.DeserializeObject<T>(value, settings);
        }
    }

    public class JsonWriter
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
