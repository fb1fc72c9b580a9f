using System.Collections.Generic;
using PrineMex.Domain.Bonjour;
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos
{
    /// <summary>
    /// Data object for one Bonjour broadcast container and the services it announces.
    /// </summary>
    public class Bonjour
    {
        /// <summary>
        /// Gets or sets the name of the Bonjour broadcast container (eg Running Devices)
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the services broadcasting on the Bonjour connection
        /// </summary>
        [JsonProperty("services")]
        public IList<BonjourService> Services { get; set; }
    }
}
