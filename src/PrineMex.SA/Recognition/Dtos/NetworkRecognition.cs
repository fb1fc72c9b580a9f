using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos
{
    /// <summary>
    /// Wraps InternetInfo, whose JSON key is capitalized, unlike the sibling DTOs.
    /// </summary>
    public class NetworkRecognition
    {
        [JsonProperty("InternetInfo")]
        public InternetInfo InternetInfo { get; set; }
    }
}
