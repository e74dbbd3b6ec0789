using System.Text.Json;

namespace DevLib
{
    public static class SimpleJson
    {
        public static T DeserializeObject<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json);
        }
    }
}
