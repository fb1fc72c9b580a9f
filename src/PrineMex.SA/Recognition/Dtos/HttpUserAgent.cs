/*
 * Wraps one HTTP user-agent string seen from a device, under the JSON key "userAgent".
 */
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos
{
    public class HttpUserAgent
    {
        [JsonProperty("userAgent")]
        public string UserAgent { get; set; }
    }
}
