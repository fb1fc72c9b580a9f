using Newtonsoft.Json;

namespace LS
{
    /// <summary>
    /// Writes values as JSON for pages' scripts.
    /// </summary>
    public static class JSONHelper
    {
        public static string ToJSON(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
