/*
 * Holds a custom name and type for a device, both plain strings.
 */
using Newtonsoft.Json;
using System;

namespace PrineMex.SA.Recognition.Dtos
{
    public class UserCustom
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
