/*
 * Describes one UPnP device description: its type, model, friendly name, manufacturer and the
 * service types it lists.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PrineMex.SA.Recognition.Dtos
{
    public class Upnp
    {
        [JsonProperty("deviceType")]
        public string DeviceType { get; set; }
        [JsonProperty("modelName")]
        public string ModelName { get; set; }
        /// <summary>
        /// Stays null when the JSON omits "serviceTypeList".
        /// </summary>
        [JsonProperty("serviceTypeList")]
        public List<string> ServiceTypeList { get; set; }
        [JsonProperty("friendlyName")]
        public string FriendlyName { get; set; }
        [JsonProperty("manufacturer")]
        public string Manufacturer { get; set; }
    }
}
