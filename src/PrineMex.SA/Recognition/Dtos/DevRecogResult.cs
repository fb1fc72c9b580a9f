using System.Collections.Generic;
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos
{
    /// <summary>
    /// Gets or sets a bag representing the result of a Guardian v3 Device recognition request
    /// </summary>
    public class DevRecogResult
    {
        /// <summary>
        /// Gets or sets the device data collection where the devices are recognized by type (as defined by <see cref="OutputDevice.Type"/>, brand, model, ..)
        /// </summary>
        [JsonProperty("devices")]
        public IList<OutputDevice> Devices { get; set; }

        /// <summary>
        /// Gets or sets the network collection that contains data on how networks are recognized
        /// </summary>
        [JsonProperty("networks")]
        public IList<OutputNetwork> Networks { get; set; }
    }
}
