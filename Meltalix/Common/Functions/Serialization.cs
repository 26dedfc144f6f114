using Newtonsoft.Json;

namespace Common.Functions
{
    /// <summary>
    /// JSON conversion of settings and items.
    /// </summary>
    public static class Serialization
    {
        public static T JsonStringToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
