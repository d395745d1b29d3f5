using Newtonsoft.Json;

namespace Brilenor.UnityKit
{
    /// <summary>
    /// JSON for the kit's config and data types, through Newtonsoft.Json.
    /// </summary>
    public static class BrilenorJsonUtils
    {
        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T ToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
