using System.Collections.Generic;
using Newtonsoft.Json;

namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Keeps the tags, zones and DNS server lists of Azure resources in the single text columns
    /// (the *Internal properties) the database has for them, as JSON.
    /// </summary>
    internal static class AzureText
    {
        public static string FromDictionary(IDictionary<string, string> values)
        {
            return values == null ? null : JsonConvert.SerializeObject(values);
        }

        public static Dictionary<string, string> ToDictionary(string text)
        {
            return string.IsNullOrWhiteSpace(text) ? new Dictionary<string, string>() : JsonConvert.DeserializeObject<Dictionary<string, string>>(text);
        }

        public static string FromList(IEnumerable<string> values)
        {
            return values == null ? null : JsonConvert.SerializeObject(values);
        }

        public static List<string> ToList(string text)
        {
            return string.IsNullOrWhiteSpace(text) ? new List<string>() : JsonConvert.DeserializeObject<List<string>>(text);
        }
    }
}
