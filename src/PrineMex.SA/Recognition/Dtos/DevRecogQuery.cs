using System.Collections.Generic;
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos
{
    /// <summary>
    /// Used on calling a Guardian v3 Device recognition, holds all input data for the Guardian v3 Device Recognition
    /// </summary>
    public class DevRecogQuery
    {
        /// <summary>
        /// Gets or sets a collection of Devices to be sent to device recognition
        /// </summary>
        [JsonProperty("devices")]
        public IList<InputDevice> Devices { get; set; }

        /// <summary>
        /// Gets or sets a collection of networks that will be checked against device recognition
        /// </summary>
        /// <example>192.168.0.0/24, ffee::/64</example>
        [JsonProperty("networks")]
        public IList<InputNetwork> Networks { get; set; }
    }
}
