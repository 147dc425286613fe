// Stand-in for the PlayFab SDK's bundled SimpleJson, handing the work to System.Text.Json (public fields and properties).
using System.Text.Json;
using System.Text.Json.Serialization;

namespace PlayFab {
    public static class SimpleJson {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, NumberHandling = JsonNumberHandling.AllowReadingFromString };

        public static string SerializeObject(object json) {
            return JsonSerializer.Serialize(json, json.GetType(), options);
        }

        public static T DeserializeObject<T>(string json) {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
